/*
 * Wraps the framework's zip archive helpers so that bad paths and failures come back as
 * ErrorConstants codes instead of exceptions.
 */
using System;
using System.IO;
using System.IO.Compression;
using RalsaLix;

namespace Zip
{
    public class ZipFile
    {
        public static int CreateFromDirectory(string folderToBeZippedPath, string zipFilePath)
        {
            if (!Directory.Exists(folderToBeZippedPath))
            {
                return ErrorConstants.E_INVALIDARG;
            }
            // The zip's parent folder must already exist. A bare file name gives an empty folder
            // name, which also counts as missing and returns ERR_INVALIDARG_2.
            if (!Directory.Exists(Path.GetDirectoryName(zipFilePath)))
            {
                return ErrorConstants.ERR_INVALIDARG_2;
            }
            // Any exception, such as one raised because the zip file already exists, becomes
            // E_FAIL.
            try
            {
                System.IO.Compression.ZipFile.CreateFromDirectory(folderToBeZippedPath, zipFilePath);
            }
            catch (Exception)
            {
                return ErrorConstants.E_FAIL;
            }
            return ErrorConstants.S_OK;
        }


        public static int ExtractToDirectory(string zipFilePath, string targetFolder)
        {
            if (!File.Exists(zipFilePath))
            {
                return ErrorConstants.E_INVALIDARG;
            }
            // The target folder must already exist; it is not created here.
            if (!Directory.Exists(targetFolder))
            {
                return ErrorConstants.ERR_INVALIDARG_2;
            }
            try
            {
                System.IO.Compression.ZipFile.ExtractToDirectory(zipFilePath, targetFolder);
            }
            catch (Exception)
            {
                return ErrorConstants.E_FAIL;
            }
            return ErrorConstants.S_OK;
        }
    }
}
