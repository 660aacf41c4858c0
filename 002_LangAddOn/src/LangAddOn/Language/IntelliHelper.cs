/*
 * Builds a single image list, on first use, for the auto complete member list. Images are appended
 * in the same order as the eStyle values, so casting a style to int gives the index of its image.
 * The list is held in a static field, and every later read returns that same instance. The enum is
 * marked ComVisible with an int base, so COM callers see the same numbers that serve as image
 * indexes.
 */
namespace LangAddOn.Language
{
    using System.Windows.Forms;
    using Lang_AddOn_VBS;

    /// <summary>
    /// Helper for IntelliPrompt / auto complete images and styles
    /// </summary>
    public static class IntelliHelper
    {
        /// <summary>
        /// Stays null until the ImageList getter first runs, and is then reused for the rest of the
        /// process.
        /// </summary>
        private static ImageList autoCompleteImageList;

        /// <summary>
        /// Image list for the auto complete member list, the image index equals the <see cref="eStyle"/> value
        /// </summary>
        public static ImageList ImageList
        {
            get
            {
                // The list and its images are created only on the first read, so later reads skip
                // all the Add calls.
                if (autoCompleteImageList == null)
                {
                    autoCompleteImageList = new ImageList();
                    // 32-bit depth keeps the alpha channel of the resource images, so their
                    // transparent edges are not flattened.
                    autoCompleteImageList.ColorDepth = ColorDepth.Depth32Bit;

                    // Each Add appends at the next index, starting at 0, so the order of these
                    // lines is what ties an image to a style. For example, VBSConst = 4 gets the
                    // fifth image, PublicConstant. Several styles share the same image, such as
                    // Public_unknown for indexes 0 to 3. Inserting or removing a line here moves
                    // every style after it onto the wrong image.
                    autoCompleteImageList.Images.Add(Resource.Public_unknown);         // None
                    autoCompleteImageList.Images.Add(Resource.Public_unknown);         // Warning
                    autoCompleteImageList.Images.Add(Resource.Public_unknown);         // ScriptInclude
                    autoCompleteImageList.Images.Add(Resource.Public_unknown);         // VBSKeyword
                    autoCompleteImageList.Images.Add(Resource.PublicConstant);         // VBSConst
                    autoCompleteImageList.Images.Add(Resource.PublicField_VBS);        // VBSVariable
                    autoCompleteImageList.Images.Add(Resource.PublicField_VBS);        // VBSMethodArgument
                    autoCompleteImageList.Images.Add(Resource.PublicMethod_VBS);       // VBSMethod
                    autoCompleteImageList.Images.Add(Resource.PublicMethod_VBS);       // VBSMethodPrivate
                    autoCompleteImageList.Images.Add(Resource.PublicClass_VBS);        // VBSClass
                    autoCompleteImageList.Images.Add(Resource.PublicField_VBS);        // VBSClassVariable
                    autoCompleteImageList.Images.Add(Resource.PublicField_VBS);        // VBSClassProperty
                    autoCompleteImageList.Images.Add(Resource.PublicField_VBS);        // VBSClassPropertyPrivate
                    autoCompleteImageList.Images.Add(Resource.PublicMethod_VBS);       // VBSClassConDeStructor
                    autoCompleteImageList.Images.Add(Resource.Public_unknown);         // VBSClassEvent
                    autoCompleteImageList.Images.Add(Resource.Public_unknown);         // VBSCompilationUnit
                    autoCompleteImageList.Images.Add(Resource.PublicMethod);           // VBSAddonMethod
                    autoCompleteImageList.Images.Add(Resource.PublicEvent);            // VBSAddonEvent
                    autoCompleteImageList.Images.Add(Resource.PublicClass);            // VBSAddonObject
                    autoCompleteImageList.Images.Add(Resource.PublicField_DIAdem);     // DDGlobalVariable
                    autoCompleteImageList.Images.Add(Resource.PublicMethod_DIAdem);    // DDGlobalMethod
                    autoCompleteImageList.Images.Add(Resource.PublicClass_DIAdem);     // DDGlobalObject
                    autoCompleteImageList.Images.Add(Resource.PublicConstant_DIAdem);  // DDGlobalConstant
                    autoCompleteImageList.Images.Add(Resource.PublicField_DIAdem);     // DDGPIVariable
                    autoCompleteImageList.Images.Add(Resource.PublicMethod_DIAdem);    // DDGPIMethod
                    autoCompleteImageList.Images.Add(Resource.PublicMethod);           // TypeLibMethod
                    autoCompleteImageList.Images.Add(Resource.PublicProperty);         // TypeLibProperty
                    autoCompleteImageList.Images.Add(Resource.PublicEvent);            // TypeLibEvent
                    autoCompleteImageList.Images.Add(Resource.PublicInterface);        // TypeLibObject
                    autoCompleteImageList.Images.Add(Resource.PublicClass_SUD);        // SudObject
                }
                // The same cached instance is returned on every call, including the first.
                return autoCompleteImageList;
            }
        }

        /// <summary>
        /// Auto complete style, the value is also the image index within <see cref="ImageList"/>
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public enum eStyle : int
        {
            /// <summary>
            /// Values run without gaps from 0 because they are used directly as image indexes. A
            /// new style needs its image appended at the matching position in the getter above.
            /// </summary>
            None = 0,
            Warning = 1,
            ScriptInclude = 2,
            VBSKeyword = 3,
            VBSConst = 4,
            VBSVariable = 5,
            VBSMethodArgument = 6,
            VBSMethod = 7,
            VBSMethodPrivate = 8,
            VBSClass = 9,
            VBSClassVariable = 10,
            VBSClassProperty = 11,
            VBSClassPropertyPrivate = 12,
            VBSClassConDeStructor = 13,
            VBSClassEvent = 14,
            VBSCompilationUnit = 15,
            VBSAddonMethod = 16,
            VBSAddonEvent = 17,
            VBSAddonObject = 18,
            DDGlobalVariable = 19,
            DDGlobalMethod = 20,
            DDGlobalObject = 21,
            DDGlobalConstant = 22,
            DDGPIVariable = 23,
            DDGPIMethod = 24,
            TypeLibMethod = 25,
            TypeLibProperty = 26,
            TypeLibEvent = 27,
            TypeLibObject = 28,
            /// <summary>
            /// The last value, 29, matches the thirtieth and final image, PublicClass_SUD. A higher
            /// value would have no image in the list.
            /// </summary>
            SudObject = 29,
        }
    }
}
