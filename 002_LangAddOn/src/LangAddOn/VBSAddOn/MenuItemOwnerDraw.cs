using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace LangAddOn.VBSAddOn;

/// <summary>
/// MenuItem class that supports owner-drawn menu items.
/// </summary>
internal class MenuItemOwnerDraw : ToolStripMenuItem
{
    private Rectangle imageRect;

    private Rectangle textRect;

    private const int SPACER_ICON_TEXT = 3;

    private const int SPACER_EXTRA = 10;
    /// <summary>
    /// Sets the only direction and relation the setters below accept; any other value would throw.
    /// </summary>
    public MenuItemOwnerDraw(string text) : base(text)
    {
        TextDirection = ToolStripTextDirection.Horizontal;
        TextImageRelation = TextImageRelation.ImageBeforeText;
        AutoSize = true;
    }


    /// <summary>
    /// Only Horizontal is accepted; other values throw ArgumentException, since the layout code
    /// handles just a single left-to-right line.
    /// </summary>
    public override ToolStripTextDirection TextDirection
    {
        get
        {
            return base.TextDirection;
        }

        set
        {
            if (value == ToolStripTextDirection.Horizontal)
            {
                base.TextDirection = value;
            }
            else
            {
                throw new ArgumentException("Unsupported TextDirection value.");
            }
        }
    }

    /// <summary>
    /// This hides the base property rather than overriding it, so the check runs only through a
    /// MenuItemOwnerDraw reference; a ToolStripItem reference reaches the base setter unchecked.
    /// </summary>
    public new TextImageRelation TextImageRelation
    {
        get
        {
            return base.TextImageRelation;
        }

        set
        {
            if (value == TextImageRelation.ImageBeforeText)
            {
                base.TextImageRelation = value;
            }
            else
            {
                throw new ArgumentException("Unsupported TextImageRelation value.");
            }
        }
    }

    /// <summary>
    /// Needs Owner, its ImageList and an image at ImageIndex. The height replaces the base height
    /// with the larger of image and dialog-font height. Width gains SPACER_ICON_TEXT to cover the
    /// text shift applied in OnPaint.
    /// </summary>
    public override Size GetPreferredSize(Size constrainingSize)
    {
        Image img = this.Owner.ImageList.Images[ImageIndex];
        // I don't know why the font height is so much larger than the image height,
        // but when it comes to drawing the items, the mis-measured height looks good,
        // while the one computed from the Font metrics doesn't...
        int fontHeightBad = (int)SystemFonts.DialogFont.GetHeight();

        Size size = base.GetPreferredSize(constrainingSize);

        // Here you could pad the size. Hack city here - trying different values effect item height, obviously...
        size.Height = Math.Max(img.Height, fontHeightBad);
        size.Width += SPACER_ICON_TEXT;
        return size;
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        // Base painting runs first and is then painted over.
        base.OnPaint(e);

        // If we aren't owned, no sense painting...
        if (this.Owner != null)
        {
            Graphics g = e.Graphics;

            // Must run before drawing, because imageRect and textRect are only refreshed here.
            ComputeImageAndTextLayout(e);

            // Create a nicely black and whited layout
            Rectangle paintRect = e.ClipRectangle;
            // Background
            if (this.Selected)
            {
                // Draw the frame, one inset
                g.FillRectangle(SystemBrushes.Window, new Rectangle(paintRect.Left, paintRect.Top, paintRect.Height + SPACER_ICON_TEXT, paintRect.Height));

                // Draw the full menu
                g.FillRectangle(SystemBrushes.Highlight, new Rectangle(paintRect.Left + paintRect.Height + SPACER_ICON_TEXT + 1, paintRect.Top + 1, paintRect.Width - (paintRect.Left + paintRect.Height) - 5, paintRect.Height - 2));
                // When selected, a square of clip height plus SPACER_ICON_TEXT stays
                // window-coloured as the icon column. With left 0 and height 22 that column is 25
                // wide and the highlight starts at x=26.
                using (Pen pen = new Pen(SystemColors.Window))
                {
                    g.DrawRectangle(pen, new Rectangle(paintRect.Left + paintRect.Height + SPACER_ICON_TEXT, paintRect.Top, paintRect.Width - paintRect.Height - 5, paintRect.Height - 1));
                }
                using (Pen pen = new Pen(SystemColors.WindowText))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    g.DrawRectangle(pen, new Rectangle(paintRect.Left + paintRect.Height + SPACER_ICON_TEXT, paintRect.Top, paintRect.Width - (paintRect.Left + paintRect.Height) - 5, paintRect.Height - 1));
                }
            }
            else
            {
                g.FillRectangle(SystemBrushes.Window, paintRect);
            }

            // Draw the image
            Image img = this.Owner.ImageList.Images[ImageIndex];
            if (img != null)
            {
                Rectangle imgRect = new Rectangle(imageRect.Location, imageRect.Size);
                // imageRect is relative to the item, so it is shifted by the clip origin.
                imgRect.Offset(paintRect.Location);
                g.DrawImage(img, imgRect);
            }

            // Determine text color - what is shown in the listbox
            Color textColor = SystemColors.WindowText;

            // What is shown when the box is selected
            if (this.Selected)
            {
                // Window colour keeps the text readable on the Highlight fill.
                textColor = SystemColors.Window;
            }

            // Draw the text
            using (Brush brush = new SolidBrush(textColor))
            {
                Rectangle rc = new Rectangle(textRect.Location, textRect.Size);
                // The extra SPACER_ICON_TEXT shift matches the width added in GetPreferredSize.
                rc.Offset(paintRect.X + SPACER_ICON_TEXT, paintRect.Y);
                g.DrawString(Text, SystemFonts.DialogFont, brush, rc);
            }
        }
    }

    private void ComputeImageAndTextLayout(PaintEventArgs e)
    {
        // The Image and Text layout is left-aligned and single line.
        Rectangle contentRect = ContentRectangle;

        Image img = this.Owner.ImageList.Images[ImageIndex];
        // I don't know why the font height is so much larger than the image height,
        // but when it comes to drawing the items, the mis-measured height looks good,
        // while the one computed from the Font metrics doesn't...
        int fontHeightBad = (int)SystemFonts.DialogFont.GetHeight();

        // Compute the text bounding rectangle
        int textWidth = (int)e.Graphics.MeasureString(this.Text, SystemFonts.DialogFont).Width;
        // Expand the text width a little bit
        textWidth += SPACER_EXTRA;

        // Centres vertically and clamps at 0, so an image taller than the content starts at the
        // top. Content height 22 with a 16-pixel image gives an offset of 3.
        int imageVOffset = Math.Max(0, (contentRect.Height - img.Height) / 2);

        int textVOffset = Math.Max(0, (contentRect.Height - fontHeightBad) / 2);

        // If the base values differ, the rectangles keep their earlier contents.
        if (base.TextImageRelation == TextImageRelation.ImageBeforeText &&
            base.TextDirection == ToolStripTextDirection.Horizontal)
        {
            // Layout is image - text

            // Compute the image bounding rectangle
            imageRect = new Rectangle(contentRect.Left,
                imageVOffset,
                img.Width,
                img.Height);

            // Compute the text bounding rectangle
            textRect = new Rectangle(imageRect.Width,
                textVOffset,
                textWidth,
                fontHeightBad);
        }
    }
}
