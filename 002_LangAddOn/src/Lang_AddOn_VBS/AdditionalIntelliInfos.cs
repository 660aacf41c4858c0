using System.IO;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Language;
using System.Reflection;
using System.Threading;

namespace Lang_AddOn_VBS
{
    internal class AdditionalIntelliInfos
    {
        //******************************************************

        public static string CINFO_DOC_FILE_EXTENSION    = ".xml";
        public static string CINFO_DOC_RELATIV_DOCU_FOLDER = @"\Resource\Docs\";

        //******************************************************

        /// <summary>
        /// This function gets the information about a method of an interface
        /// found in a custom language reference file.
        /// </summary>

        internal static InterfaceMemberDocInfo GetQuickInfo(
      SyntaxEditor    syntaxEditor,
      string          interfaceName,
      string          methodName,
      string          docuSourcePath)
        {
            InterfaceMemberDocInfo methodInfo = null;

            try
            {
                // A missing file yields null, the same result as a member that cannot be read.
                if ( File.Exists(docuSourcePath) )
                {
                    DocuReader docuReader = new DocuReader(docuSourcePath);
                    methodInfo            = docuReader.ReadMemberInfo(interfaceName, methodName);
                }
            }
            catch
            {
                // Any failure while reading the documentation hides the quick info instead of
                // raising an error.
                methodInfo = null;
            }

            return methodInfo;
        }

        //******************************************************

        /// <summary>
        /// This function receives an information file path. If it does not exist
        /// it checks if there is an infomration file (located in other directory
        /// than the current execution path) with the same name.
        /// The localization is also taken into account.
        /// If there is no good candidate for an information file an empty string
        /// is returned.
        /// </summary>

        internal static string FindCorrespondingDocInfoFile(
         SyntaxEditor syntaxEditor,
         string       typeLibOrDocuPath)
        {
            string resultPath = null;

            // A path that does not exist returns null without searching further.
            if ( File.Exists(typeLibOrDocuPath) )
            {
                // The extension check ignores case, so a path ending in ".XML" is used as it is.
                if ( string.Compare(Path.GetExtension(typeLibOrDocuPath), CINFO_DOC_FILE_EXTENSION, true) == 0 )
                {
                    resultPath = typeLibOrDocuPath;
                }
                else
                {
                    // The docs folder beside the executing assembly is searched first. The folder
                    // of the type library is searched only when nothing is found there.
                    resultPath = FindCorrespondingDocInfoFileHelper(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                        + CINFO_DOC_RELATIV_DOCU_FOLDER + @"\" + Path.GetFileNameWithoutExtension(typeLibOrDocuPath));

                    if ( string.IsNullOrEmpty(resultPath) )
                        resultPath = FindCorrespondingDocInfoFileHelper(Path.GetDirectoryName(typeLibOrDocuPath)
                            + @"\" + Path.GetFileNameWithoutExtension(typeLibOrDocuPath));
                }
            }

            return resultPath;
        }

        //******************************************************

        private static string FindCorrespondingDocInfoFileHelper(
         string typeLibOrDocuPathNoExt)
        {
            string resultPath = null;
            string fileCandidatePath = null;

            fileCandidatePath = typeLibOrDocuPathNoExt + CINFO_DOC_FILE_EXTENSION;
            // The plain file is only a fallback. The language-specific file checked below replaces
            // it when both exist.
            if ( File.Exists(fileCandidatePath) )
                resultPath = fileCandidatePath;

            // CurrentUICulture belongs to the calling thread, so the result can differ between
            // threads.
            System.Globalization.CultureInfo culShortInfo = Thread.CurrentThread.CurrentUICulture;
            if (culShortInfo != null)
            {
                string cultureInfoStr = culShortInfo.TwoLetterISOLanguageName;
                // For example, base "C:\Lib\Foo" and UI culture "de" give "C:\Lib\Foo_de.xml",
                // which is preferred over "C:\Lib\Foo.xml".
                fileCandidatePath = typeLibOrDocuPathNoExt + "_" + cultureInfoStr + CINFO_DOC_FILE_EXTENSION;
                if (File.Exists(fileCandidatePath))
                    resultPath = fileCandidatePath;
            }

            // This is null when neither candidate exists.
            return resultPath;
        }
    }//END OF CLASS
}//END OF NAMESPACE
