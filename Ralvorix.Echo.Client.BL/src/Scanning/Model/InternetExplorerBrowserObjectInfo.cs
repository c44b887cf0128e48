namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    /// <summary>
    /// One Internet Explorer browser helper object: its class id and the name registered for it,
    /// written as a toolbar's are.
    /// </summary>
    public class InternetExplorerBrowserObjectInfo : InternetExplorerBarInfo
    {
    }
}
