/*
 * Its single property always reads 0 and ignores assigned values.
 */
namespace Ralvorix.Service.Domain
{
    public class PowershellScriptResult
    {
        public PowershellScriptResult()
        {
        }
        public int PowershellDefinitionResult { get { return 0; } set { } }
    }
}
