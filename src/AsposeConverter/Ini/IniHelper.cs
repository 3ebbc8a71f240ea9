/*
 * Reads and writes single values in an INI file through IniFile, and ReadConfig turns the stored
 * text into the type the caller asks for.
 */
using System;

namespace AsposeConverter.Ini
{
    class IniHelper
    {
        public static T ReadConfig<T>(string file, string section, string key)
        {
            // A missing file or an empty value gives default(T), so an int read of an absent key
            // yields 0.
            if (!System.IO.File.Exists(file))
                return default(T);
            IniFile iniFile = new IniFile(file);
            var strValue = iniFile.ReadContentValue(section, key);
            if (string.IsNullOrEmpty(strValue))
                return default(T);
            // Enums are parsed by name, ignoring case. Other types go through Convert.ChangeType,
            // which throws on text such as "abc" read as int.
            if (!typeof(T).IsEnum)
                return (T)Convert.ChangeType(strValue, typeof(T));
            else
                return (T)Enum.Parse(typeof(T), strValue, true);
        }
        public static void WriteConfig(string file, string section, string key, string value)
        {
            if (string.IsNullOrEmpty(file)) return;
            if (!System.IO.File.Exists(file))
            {
                using(var fs = new System.IO.FileStream(file, System.IO.FileMode.Create))
                {
                    //创建配置文件
                }
            }
            IniFile iniFile = new IniFile(file);
            iniFile.WriteContentValue(section, key, value);
        }
    }
}
