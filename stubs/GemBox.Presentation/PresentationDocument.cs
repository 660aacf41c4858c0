// Stand-in for the presentation component's document model: only the members the export calls. They are reached only
// after the licence check, which this stand-in always refuses, so they do no work.
using System;
using System.Collections.Generic;
using System.IO;

namespace GemBox.Presentation
{
    public enum PlaceholderType { Title, SubTitle, Picture }

    public enum PictureContentType { Jpeg, Png }

    public enum BuiltInDocumentProperty { LastSaveTime }

    public struct Length
    {
        private readonly double value;

        private Length(double value) { this.value = value; }

        public static explicit operator Length(double value) => new Length(value);

        public static explicit operator double(Length length) => length.value;
    }

    public class PresentationDocument
    {
        /// <summary>
        /// Throws NotSupportedException here, unlike GemBox.Presentation, whose Load reads the
        /// presentation file at the path.
        /// </summary>
        public static PresentationDocument Load(string path) => throw new NotSupportedException();

        public List<MasterSlide> MasterSlides { get; } = new List<MasterSlide>();

        public SlideCollection Slides { get; } = new SlideCollection();

        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();

        /// <summary>
        /// Throws here, whereas the library's Save writes the presentation to the path.
        /// </summary>
        public void Save(string path) => throw new NotSupportedException();
    }

    public class DocumentProperties
    {
        public Dictionary<BuiltInDocumentProperty, string> BuiltIn { get; } = new Dictionary<BuiltInDocumentProperty, string>();
    }

    public class SlideCollection
    {
        /// <summary>
        /// Throws here, whereas the library adds a slide based on the layout and returns it.
        /// </summary>
        public Slide AddNew(LayoutSlide layout) => throw new NotSupportedException();
    }

    public class MasterSlide
    {
        public List<LayoutSlide> LayoutSlides { get; } = new List<LayoutSlide>();
    }

    public class SlideContent
    {
        public List<Drawing> Drawings { get; } = new List<Drawing>();
    }

    public class LayoutSlide
    {
        public SlideContent Content { get; } = new SlideContent();
    }

    public class Slide
    {
        public SlideContent Content { get; } = new SlideContent();
    }

    public class DrawingLayout
    {
        public Length Left { get; set; }
        public Length Width { get; set; }
        public Length Height { get; set; }
    }

    public class Drawing
    {
        public DrawingLayout Layout { get; } = new DrawingLayout();
    }

    public class Picture : Drawing { }

    public class Placeholder
    {
        public PlaceholderType PlaceholderType { get; set; }

        public Drawing Drawing { get; set; }

        public Picture SetPicture(PictureContentType contentType, Stream stream) => throw new NotSupportedException();
    }

    public class Run { }

    public class TextParagraph
    {
        public Run AddRun(string text) => throw new NotSupportedException();
    }

    public class TextContent
    {
        public List<TextParagraph> Paragraphs { get; } = new List<TextParagraph>();

        /// <summary>
        /// Throws here, whereas the library appends a new paragraph and returns it.
        /// </summary>
        public TextParagraph AddParagraph() => throw new NotSupportedException();
    }

    public class Shape : Drawing
    {
        public Placeholder Placeholder { get; set; }

        public TextContent Text { get; } = new TextContent();
    }
}
