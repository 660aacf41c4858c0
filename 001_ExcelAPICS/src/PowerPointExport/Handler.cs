/*
 * Builds a slide deck from a template, with one slide per image. It takes the first layout that
 * has a title placeholder and notes that placeholder's position, plus a subtitle or, failing that,
 * a picture placeholder for captions. Each image fills the title placeholder of a new slide, is
 * resized to keep its aspect ratio, and gets its matching caption. Returns 0 after saving, 2 when
 * no layout has a title, and 1 when an image file is missing, in which case nothing is saved.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GemBox.Presentation;

namespace PowerPointExport
{
    public class Handler
    {
        public static int pptExport(string sgTemplatePath, string sgDestinationPath, String[] oPNGBucket, String[] oTitleBucket)
        {
            String[] arr = {"KEY4", "KEY2", "KEY1", "KEY3"};
            // The license string joins the array elements in the order 2, 1, 3, 0 with hyphens,
            // and it is set before the template is loaded.
            ComponentInfo.SetLicense(arr[2] + "-" + arr[1] + "-" + arr[3] + "-" + arr[0]);

            PresentationDocument sourceDocument = PresentationDocument.Load(sgTemplatePath);
            Int32 nItemTitleDrawingIndex = -1;
            Int32 nItemSubtitleDrawingIndex = -1;
            Int32 nItemPictureDrawingIndex = -1;

            LayoutSlide foundedLayout = null;
            IEnumerable<GemBox.Presentation.Drawing> titleDrawings = null;
            IEnumerable<GemBox.Presentation.Drawing> captionDrawings = null;

            foreach (MasterSlide masterSlide in sourceDocument.MasterSlides)
            {
                foreach (LayoutSlide layoutSlide in masterSlide.LayoutSlides)
                {
                    titleDrawings = layoutSlide.Content.Drawings.OfType<Shape>().Where(item =>
                        item.Placeholder?.PlaceholderType == PlaceholderType.Title
                        );
                    // The first layout with a title is always taken, because every branch below
                    // breaks out. The outer loop then stops once the title index is set.
                    if (titleDrawings.Count() > 0)
                    {
                        foundedLayout = layoutSlide;
                        nItemTitleDrawingIndex = layoutSlide.Content.Drawings.IndexOf(titleDrawings.First());

                        captionDrawings = layoutSlide.Content.Drawings.OfType<Shape>().Where(item =>
                            item.Placeholder?.PlaceholderType == PlaceholderType.SubTitle
                            );
                        if (captionDrawings.Count() > 0)
                        {
                            nItemSubtitleDrawingIndex = layoutSlide.Content.Drawings.IndexOf(captionDrawings.First());

                            break;
                        }
                        else
                        {
                            captionDrawings = layoutSlide.Content.Drawings.OfType<Shape>().Where(item =>
                                item.Placeholder?.PlaceholderType == PlaceholderType.Picture
                                );
                            // Without a subtitle, the index of a picture placeholder is kept for
                            // the caption; if there is none, captions are skipped.
                            if (captionDrawings.Count() <= 0)
                                break;
                            else
                                nItemPictureDrawingIndex = layoutSlide.Content.Drawings.IndexOf(captionDrawings.First());

                            break;
                        }
                    }
                }
                if (nItemTitleDrawingIndex >= 0) break;
            }
            if (nItemTitleDrawingIndex < 0)
                return (2);
            for (int i=0; i< oPNGBucket.Length; i++)
            {
                if (!File.Exists(oPNGBucket[i]))
                    return (1);

                // Drawing indices found on the layout are reused on each new slide's drawings, so
                // the slide's placeholders must keep the layout's order.
                Slide slide = sourceDocument.Slides.AddNew(foundedLayout);
                Shape picDrawing = (Shape)slide.Content.Drawings[nItemTitleDrawingIndex];
                // The image is opened only to read its height-to-width ratio and is disposed
                // before the file is reopened as a stream. An image 1200 high and 800 wide gives
                // 1.5.
                Image image = Image.FromFile(oPNGBucket[i]);
                double dImageRatio = 1.0 * image.Height / image.Width;
                image.Dispose();

                Picture picture = null;
                using (FileStream fs = File.OpenRead(oPNGBucket[i]))
                {
                    picture = picDrawing.Placeholder.SetPicture(
                        string.Equals(Path.GetExtension(oPNGBucket[i]), ".png", StringComparison.OrdinalIgnoreCase)
                            ? PictureContentType.Png : PictureContentType.Jpeg, fs);
                }

                double dDrawingFrameRatio = (Double)picDrawing.Placeholder.Drawing.Layout.Height / (Double)picDrawing.Placeholder.Drawing.Layout.Width;
                // A portrait image in a landscape or square frame keeps its height, takes a width
                // of height divided by ratio and stays centred. For example, Left 100, Width 400,
                // Height 300 and ratio 1.5 give a centre of 300, a width of 200 and a Left of 200.
                if ((dImageRatio > 1d) && (dDrawingFrameRatio <= 1d))
                {
                    picture.Layout.Left = (Length)((Double) picture.Layout.Left + 
                        (Double) picture.Layout.Width / 2);
                    picture.Layout.Width = (Length)((Double)picture.Layout.Height / dImageRatio);
                    picture.Layout.Left = (Length)((Double)picture.Layout.Left -
                        (Double)picture.Layout.Width / 2);
                }
                else if((dImageRatio <= 1d) && (dDrawingFrameRatio > 1d))
                {
                    // A landscape image in a portrait frame keeps its width and takes a height of
                    // width times ratio, with its top unchanged. All other combinations keep the
                    // layout that SetPicture gave.
                    picture.Layout.Height = (Length)((Double)picture.Layout.Width * dImageRatio);
                }

                image = null;

                if (nItemSubtitleDrawingIndex >= 0)
                {
                    Shape subItemDrawing = (Shape)slide.Content.Drawings[nItemSubtitleDrawingIndex];

                    // The placeholder's first paragraph is dropped and the caption is added as a
                    // new one, so oTitleBucket needs an entry for every image.
                    subItemDrawing.Text.Paragraphs.RemoveAt(0);
                    subItemDrawing.Text.AddParagraph().AddRun(oTitleBucket[i]); //add new

                }
                else if (nItemPictureDrawingIndex >= 0)
                {
                    Shape itemDrawing = (Shape)slide.Content.Drawings[nItemPictureDrawingIndex];

                    itemDrawing.Text.Paragraphs.RemoveAt(0);
                    itemDrawing.Text.AddParagraph().AddRun(oTitleBucket[i]); //add new
                }
            }

            sourceDocument.DocumentProperties.BuiltIn[BuiltInDocumentProperty.LastSaveTime] =
                DateTime.Now.ToString();
            sourceDocument.Save(sgDestinationPath);
            return 0;
        }
    }
}
