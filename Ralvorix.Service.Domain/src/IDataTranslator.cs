/*
 * Maps raw manufacturer, model, serial and system SKU strings to translated strings.
 */
namespace Ralvorix.Service.Domain
{
    public interface IDataTranslator
    {
        string TranslateManufacturer(string manufacturer);
        string TranslateModel(string model);
        string TranslateSerial(string serial);
        string TranslateSystemSku(string systemSku);
    }
}
