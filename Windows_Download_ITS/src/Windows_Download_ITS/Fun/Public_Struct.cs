using System.Collections.Generic;

namespace Windows_Download_ITS.Fun
{
    #region 下載包資訊

    /// <summary>
    /// 下載包資訊
    /// </summary>
    public struct DownloadTool_Info
    {
        /// <summary>
        /// 版本
        /// </summary>
        public string version;

        /// <summary>
        /// 子版本(Test Build)
        /// </summary>
        public string Subversion;

        /// <summary>
        /// 封裝解壓文件 Name
        /// </summary>
        public string zip_name;
    }
    /// <summary>
    /// 下載包清單描述
    /// </summary>
    public struct Item_CV
    {
        /// <summary>
        /// 下載包 name
        /// </summary>
        public string name;

        /// <summary>
        /// zip 大小
        /// </summary>
        public long size;

        /// <summary>
        /// 檔案清單
        /// </summary>
        public string chk_files;

        /// <summary>
        /// 敘述 Hint
        /// </summary>
        public string hint;
    }

    /// <summary>
    /// 更新訊息 Parsing xml
    /// </summary>
    public struct UpdateInfo
    {
        #region Download Tool

        /// <summary>
        /// 軟體抬頭
        /// </summary>
        public string sLatestVersion;

        /// <summary>
        /// 主檔
        /// </summary>
        public Item_CV sMainFileName;

        /// <summary>
        /// Log雲端版本
        /// </summary>
        public string sShowLogName;

        /// <summary>
        /// 強制更新 true, false
        /// </summary>
        public bool isMandatory;

        /// <summary>
        /// 強制更新最新版本
        /// </summary>
        public string sMinVersion;

        /// <summary>
        /// 軟體下載清單
        /// </summary>
        public List<Item_CV> Download_List;

        #endregion
    }


    #endregion
}
