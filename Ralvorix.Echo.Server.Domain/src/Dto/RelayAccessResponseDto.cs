/*
 * Response to an access request: access flag, message and an overwrite flag.
 */
namespace Ralvorix.Echo.Server.Domain.Dto
{
    public class RelayAccessResponseDto
    {
        public bool Echoaccess { get; set; }

        public string Message { get; set; }

        public bool Overwrite { get; set; }
    }
}
