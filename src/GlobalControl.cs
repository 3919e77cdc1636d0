/*
 * Sets up plugin paths and turns configured filter text into lists. The static constructor runs
 * once, before any member is first used. It fills GlobalVar.ModulePath from the assembly location
 * and then builds ConfigPath from it. GetCategoryFilter and GetCodeFilter each read a named config
 * entry through Utils.Common.Xml and split it into one filter per non-blank line. Create has an
 * empty body, so calling it only forces the static constructor to run.
 */
using System;
using System.Collections.Generic;

namespace RevitOP
{
    /// <summary>
    /// 全局控制器
    /// </summary>
    class GlobalControl
    {
        static GlobalControl()
        {
            // This call must come first because SetConfigPath combines ModulePath, which would
            // otherwise still be null.
            SetModulePath();
            SetConfigPath();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Create()
        {
        }

        /// <summary>
        /// 设置插件路径
        /// </summary>
        private static void SetModulePath()
        {
            // Location is the full path of this plugin assembly file; only its directory is
            // stored.
            string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            GlobalVar.ModulePath = System.IO.Path.GetDirectoryName(path);
        }

        /// <summary>
        /// 设置配置文件路径
        /// </summary>
        private static void SetConfigPath()
        {
            // For a module folder D, ConfigPath becomes D\bf_config.
            GlobalVar.ConfigPath = System.IO.Path.Combine(GlobalVar.ModulePath, GlobalVar.CfgDirName);
        }

        /// <summary>
        /// 获取按类别过滤过滤器
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCategoryFilter()
        {
            List<string> filters = new List<string>();

            // Lines are split on CRLF or LF; tabs and spaces are removed everywhere, so "Generic
            // Models" becomes "GenericModels".
            string txt = Utils.Common.Xml.GetConfigInnerText("CategoryFilter");
            // StringSplitOptions.None keeps empty lines in the result; they are dropped by the
            // blank check below.
            string[] txts = txt.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            foreach(string line in txts)
            {
                if(line==null)
                {
                    continue;
                }

                // A stray CR is stripped here, and blank lines are dropped.
                string filter = line.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                if (filter != "")
                {
                    filters.Add(filter);
                }
            }

            return filters;
        }

        /// <summary>
        /// 获取按编码过滤过滤器
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCodeFilter()
        {
            List<string> filters = new List<string>();

            // Parsed the same way as the category entry; the text " 01 02\n\n03\t" yields "0102"
            // and "03".
            string txt = Utils.Common.Xml.GetConfigInnerText("CodeFilter");
            string[] txts = txt.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            foreach (string line in txts)
            {
                if (line == null)
                {
                    continue;
                }

                string filter = line.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                if (filter != "")
                {
                    filters.Add(filter);
                }
            }

            return filters;
        }
    }


}
