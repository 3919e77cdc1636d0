namespace RevitOP
{
    /// <summary>
    /// 全局变量
    /// </summary>
    class GlobalVar
    {     
        /// <summary>
        /// 配置文件夹
        /// </summary>
        public const string CfgDirName = "bf_config";

        /// <summary>
        /// 配置文件
        /// </summary>
        public const string CfgFileName = "config.xml";

        /// <summary>
        /// 插件路径
        /// </summary>
        public static string ModulePath { get; set; }
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public static string ConfigPath { get; set; }
    }
}
