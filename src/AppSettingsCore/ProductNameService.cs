/*
 * Supplies the fixed product name used for the data folder and each method's settings subfolder.
 */
namespace AppSettingsCore
{
    public static class ProductNameService
    {
        public static string ProductName => "UnknownProcessor";
    }
}
