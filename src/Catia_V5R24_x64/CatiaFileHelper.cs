/*
 * Maps a file's extension, compared case-insensitively, to a 3D file-type code, which ReadFileInfo
 * stores as FileType_3D.
 */
using System;
using System.IO;

namespace Briteza.Integration.Catia_V5R24_x64
{
    class CatiaFileHelper
    {
        /// <summary>
        /// 获取文件3D文件类型
        /// </summary>
        /// <param name="_strFilePath"></param>
        /// <returns></returns>
        public static string GetFileType_3D(string _strFilePath)
        {
            // Path.GetFullPath runs before the extension is taken, so a path it rejects throws
            // here.
            string fileExt = Path.GetExtension(Path.GetFullPath(_strFilePath));
            // For example, "a.catpart" and "b.CATProduct" give "Catia_1", "c.CATDrawing" gives
            // "Catia_2", and any other extension, or none, gives "Catia_0".
            if (fileExt.Equals(".CATPart", StringComparison.CurrentCultureIgnoreCase)
                || fileExt.Equals(".CATProduct", StringComparison.CurrentCultureIgnoreCase))
            {
                return "Catia_1";
            }
            else if (fileExt.Equals(".CATDrawing", StringComparison.CurrentCultureIgnoreCase))
            {
                return "Catia_2";
            }
            else
            {
                return "Catia_0";
            }
        }
    }
}
