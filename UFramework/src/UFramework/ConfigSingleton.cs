/*
 * Base of a config holder that fills its own ConfigCache from the table files (see LoadProtoTest).
 */
namespace UFramework
{
    public class ConfigSingleton<T> where T : ConfigSingleton<T>
    {
        protected ConfigCache _cache = new ConfigCache();
    }
}
