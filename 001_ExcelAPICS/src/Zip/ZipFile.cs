using System;
using System.IO;
using System.IO.Compression;

namespace Zip
{
    /// <summary>
    /// Same name as the framework class, so calls to it are fully qualified.
    /// </summary>
    public class ZipFile
    {
        public static int CreateFromDirectory(string folderToBeZippedPath, string zipFilePath)
        {
            if (!Directory.Exists(folderToBeZippedPath))
            {
                // E_INVALIDARG: source folder missing.
                return (-2147024809); //E_INVALIDARG(Invalid argument value.)
            }
            // The zip's parent folder must already exist; a bare file name has an empty directory
            // and fails here.
            if (!Directory.Exists(Path.GetDirectoryName(zipFilePath)))
            {
                return (-2147090424); // Invalid   argument errors
            }
            try
            {
                // Fails when the zip file already exists; any exception becomes E_FAIL.
                System.IO.Compression.ZipFile.CreateFromDirectory(folderToBeZippedPath, zipFilePath);
            }
            catch (Exception)
            {
                return (-2147467259);  //	Unspecified error
            }
            return 0;
        }


        public static int ExtractToDirectory(string zipFilePath, string targetFolder)
        {
            if (!File.Exists(zipFilePath))
            {
                return (-2147024809); //E_INVALIDARG(Invalid argument value.)
            }
            // The target folder must already exist.
            if (!Directory.Exists(targetFolder))
            {
                return (-2147090424); // Invalid   argument errors
            }
            try
            {
                // Throws, giving E_FAIL, if any entry's file already exists.
                System.IO.Compression.ZipFile.ExtractToDirectory(zipFilePath, targetFolder);
            }
            catch (Exception)
            {
                return (-2147467259);  //	Unspecified error
            }
            return 0;
        }
    }
}
