// Stand-in for the presentation component's licensing entry point. It cannot verify a key, so it refuses every one.
using System;

namespace GemBox.Presentation
{
    public static class ComponentInfo
    {
        public static void SetLicense(string serialKey)
        {
            throw new InvalidOperationException("The presentation component's licence key was refused: this stand-in verifies no key.");
        }
    }
}
