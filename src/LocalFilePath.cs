/*
 * Resolves a folder named AssetsFolder beside Unity's data folder, keeps four subfolder names
 * relative to it, and creates all five directories the first time the class is touched.
 */
using System;
using System.IO;
using UnityEngine;

namespace CR
{
    /// <summary>
    /// 本地文件路径 绝对路径
    /// </summary>
    public static class LocalFilePath
    {
     
        /// <summary>
        /// 资产文件夹
        /// </summary>
        public static String AssetsFolder;
        
        /// <summary>
        /// 视频路径
        /// </summary>
        public static string VideoFolder;
        /// <summary>
        /// 图片路径
        /// </summary>
        public static string ImageFolder;
        /// <summary>
        /// 音频路径
        /// </summary>
        public static string AudioFolder;
        /// <summary>
        /// 表情路径
        /// </summary>
        public static string EmojiFolder;
        
        static LocalFilePath()
        {
            AssetsFolder = Application.dataPath + "/../AssetsFolder/";
            
            // Subfolder names are relative and end in a slash, so full paths are AssetsFolder plus
            // one of them.
            VideoFolder = "Video/";
            ImageFolder = "Image/";
            AudioFolder = "Music/";
            EmojiFolder = "Emoji/";

            CheckFolder(AssetsFolder);
            CheckFolder(AssetsFolder + VideoFolder);
            CheckFolder(AssetsFolder + ImageFolder);
            CheckFolder(AssetsFolder + AudioFolder);
            CheckFolder(AssetsFolder + EmojiFolder);
        }

        private static void CheckFolder(string path)
        {
            // Creates the directory only when absent, so later runs leave existing folders and
            // their contents alone.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
