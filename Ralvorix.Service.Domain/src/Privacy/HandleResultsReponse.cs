/*
 * Reports whether submitted metric results were handled, with an optional error message.
 */
namespace Ralvorix.Service.Domain.Privacy
{
    public class HandleResultsReponse
    {
        public HandleResultsReponse()
        {
        }

        public string ErrorMessage { get; set; }
        public bool ResultOK { get; set; }

    }
}
