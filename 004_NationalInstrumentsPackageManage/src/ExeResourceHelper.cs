using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace NationalInstruments.PackageManagement.Deployment
{
    /// <summary>
    /// Reads a resource out of a Windows executable (PE file) by its type and name, by walking the
    /// file's resource directory; no Windows API is used, so it works on any platform.
    /// </summary>
    internal static class ExeResourceHelper
    {
        private const int ResourceDirectoryIndex = 2;

        /// <summary>
        /// Reads the resource of the type and name (a name or an id written "#10"; the first language found).
        /// </summary>
        /// <returns>True with the resource's bytes; false when the file is not a PE file or holds no such resource.</returns>
        public static bool TryGetResourceFromExe(string exePath, string resourceType, string resourceName, out byte[] data)
        {
            data = null;
            try
            {
                var image = File.ReadAllBytes(exePath);
                if (!TryGetResourceSection(image, out var resourceOffset, out var rvaToOffset))
                {
                    return false;
                }

                // Three levels: type, name, language; the leaves are data entries (RVA, size).
                var typeEntry = FindEntry(image, resourceOffset, resourceOffset, resourceType);
                var nameEntry = typeEntry < 0 ? -1 : FindEntry(image, resourceOffset, resourceOffset + (int)(typeEntry & 0x7FFFFFFF), resourceName);
                var languageEntry = nameEntry < 0 ? -1 : FindEntry(image, resourceOffset, resourceOffset + (int)(nameEntry & 0x7FFFFFFF), null);
                if (languageEntry < 0 || (languageEntry & 0x80000000) != 0)
                {
                    return false;
                }

                var dataEntry = resourceOffset + (int)languageEntry;
                var dataOffset = rvaToOffset(BitConverter.ToUInt32(image, dataEntry));
                var size = BitConverter.ToInt32(image, dataEntry + 4);
                if (dataOffset < 0 || size < 0 || dataOffset + size > image.Length)
                {
                    return false;
                }

                data = new byte[size];
                Buffer.BlockCopy(image, (int)dataOffset, data, 0, size);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is IndexOutOfRangeException)
            {
                data = null;
                return false;
            }
        }

        /// <summary>
        /// Finds the file offset of the resource section, and a mapping from RVAs to file offsets.
        /// </summary>
        private static bool TryGetResourceSection(byte[] image, out int resourceOffset, out Func<uint, long> rvaToOffset)
        {
            resourceOffset = -1;
            rvaToOffset = null;
            if (image.Length < 0x40 || image[0] != 'M' || image[1] != 'Z')
            {
                return false;
            }

            var peHeader = BitConverter.ToInt32(image, 0x3C);
            if (peHeader < 0 || peHeader + 24 > image.Length || BitConverter.ToUInt32(image, peHeader) != 0x00004550)
            {
                return false;
            }

            var sectionCount = BitConverter.ToUInt16(image, peHeader + 6);
            var optionalHeaderSize = BitConverter.ToUInt16(image, peHeader + 20);
            var optionalHeader = peHeader + 24;
            var magic = BitConverter.ToUInt16(image, optionalHeader);
            var dataDirectories = optionalHeader + (magic == 0x20B ? 112 : 96);
            var resourceRva = BitConverter.ToUInt32(image, dataDirectories + ResourceDirectoryIndex * 8);
            if (resourceRva == 0)
            {
                return false;
            }

            var sections = optionalHeader + optionalHeaderSize;
            rvaToOffset = rva =>
            {
                for (var i = 0; i < sectionCount; i++)
                {
                    var section = sections + i * 40;
                    var virtualAddress = BitConverter.ToUInt32(image, section + 12);
                    var size = Math.Max(BitConverter.ToUInt32(image, section + 8), BitConverter.ToUInt32(image, section + 16));
                    if (rva >= virtualAddress && rva < virtualAddress + size)
                    {
                        return rva - virtualAddress + BitConverter.ToUInt32(image, section + 20);
                    }
                }

                return -1;
            };

            var offset = rvaToOffset(resourceRva);
            resourceOffset = (int)offset;
            return offset >= 0 && offset < image.Length;
        }

        /// <summary>
        /// Returns the OffsetToData of the directory's entry with the name or "#id" (the first entry
        /// when <paramref name="name"/> is null), or -1 when there is none.
        /// </summary>
        private static long FindEntry(byte[] image, int resourceOffset, int directory, string name)
        {
            var count = BitConverter.ToUInt16(image, directory + 12) + BitConverter.ToUInt16(image, directory + 14);
            int? id = null;
            if (name != null && name.StartsWith("#", StringComparison.Ordinal) && int.TryParse(name.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out var parsed))
            {
                id = parsed;
            }

            for (var i = 0; i < count; i++)
            {
                var entry = directory + 16 + i * 8;
                var nameField = BitConverter.ToUInt32(image, entry);
                bool matches;
                if (name == null)
                {
                    matches = true;
                }
                else if ((nameField & 0x80000000) != 0)
                {
                    var text = resourceOffset + (int)(nameField & 0x7FFFFFFF);
                    var entryName = Encoding.Unicode.GetString(image, text + 2, BitConverter.ToUInt16(image, text) * 2);
                    matches = id == null && string.Equals(entryName, name, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    matches = id == nameField;
                }

                if (matches)
                {
                    return BitConverter.ToUInt32(image, entry + 4);
                }
            }

            return -1;
        }
    }
}
