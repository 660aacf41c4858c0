using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Language;
using LangAddOn.VBSAddOn;
using Xunit;

namespace Part002.Tests
{
    public class JobTests
    {
        [Fact]
        public void EachLanguageClassAttachesToTheEditor()
        {
            Language[] languages =
            {
                new LanguageVBSAddonDIAdem(),
                new LanguageVBSAddonDIAdemSUD(LanguageVBSAddonDIAdemSUD.CONST_LANGKEY_DIADEM_SUD),
                new LanguageVBSAddonFreeCom(LanguageVBSAddonFreeCom.CONST_LANGKEY_FREECOM),
            };
            foreach (Language language in languages)
            {
                HostEditor editor = HostEditor.Open(language, "Dim a\r\n");
                VBSSyntaxLanguage attached = Assert.IsType<VBSSyntaxLanguage>(editor.Document.Language);
                Assert.Same(language, attached.LanguageVBSExtensions);
                Assert.Same(language, editor.Document.LanguageData);
                Assert.True(SemanticParserService.IsRunning);
                Assert.Equal(VBSTokenID.Dim, editor.Document.Tokens[0].ID);
            }

            // The simple language only leaves its data: no language, no tokens.
            LanguageSimple simple = new LanguageSimple("Simple");
            HostEditor plain = HostEditor.Open(simple, "Dim a\r\n");
            Assert.Null(plain.Document.Language);
            Assert.Same(simple, plain.Document.LanguageData);
            Assert.Equal(0, plain.Document.Tokens.Count);
        }

        [Fact]
        public void TokensGetTheStyleOfTheirKindAndIdentifiersTheColourOfTheirList()
        {
            HostEditor editor = HostEditor.Open("If x Then ChnFlagDel 1, \"s\" ' note\r\ny = CurrChnNo + e2DWhiskerModeIQR\r\nData.Root\r\nunknownName\r\n");
            SyntaxLanguage language = editor.Document.Language;
            Func<string, HighlightingStyle> style = text => language.GetHighlightingStyle(editor.TokenAt(text));

            Assert.Equal(Color.Blue, style("If").ForeColor);
            Assert.Equal("NumberStyle", style("1").Key);
            Assert.Equal("StringStyle", style("\"s\"").Key);
            Assert.Equal("CommentStyle", style("' note").Key);
            Assert.Equal(Color.Red, style("ChnFlagDel").ForeColor);
            Assert.Equal(Color.Green, style("CurrChnNo").ForeColor);
            Assert.Equal(Color.Olive, style("e2DWhiskerModeIQR").ForeColor);
            Assert.Equal("DIAdemObjects", style("Data").Key);
            // A member takes the colour of the object its chain starts with.
            Assert.Equal("DIAdemObjects", style("Root").Key);
            Assert.Equal("DefaultStyle", style("unknownName").Key);

            // Without extensions every token gets the language's own default style (recorded: an
            // endless recursion's exception would not be reported).
            VBSSyntaxLanguage bare = new VBSSyntaxLanguage();
            HighlightingStyle bareStyle = null;
            Assert.Null(Record.Exception(() => bareStyle = bare.GetHighlightingStyle(editor.TokenAt("If"))));
            Assert.Same(bare.HighlightingStyles["DefaultStyle"], bareStyle);
        }

        private class PaintableItem : MenuItemOwnerDraw
        {
            public PaintableItem(string text) : base(text) { }
            public void Draw(PaintEventArgs e) { OnPaint(e); }
        }

        [Fact]
        public void OwnerDrawnMenuItemMeasuresAndDraws()
        {
            using (ContextMenuStrip menu = new ContextMenuStrip())
            {
                menu.ImageList = IntelliHelper.ImageList;
                PaintableItem item = new PaintableItem("IChannel") { ImageIndex = (int)IntelliHelper.eStyle.TypeLibObject };
                menu.Items.Add(item);
                Size size = item.GetPreferredSize(Size.Empty);
                Assert.True(size.Height >= 16 && size.Width > 16);

                using (Bitmap bitmap = new Bitmap(size.Width + 40, size.Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Magenta);
                    item.Draw(new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)));
                    bool background = false, text = false;
                    for (int x = 0; x < bitmap.Width; x++)
                        for (int y = 0; y < bitmap.Height; y++)
                        {
                            Color c = bitmap.GetPixel(x, y);
                            background |= c.ToArgb() == SystemColors.Window.ToArgb();
                            text |= c.GetBrightness() < 0.5f && c.ToArgb() != Color.Magenta.ToArgb();
                        }
                    Assert.True(background && text);
                }
            }
        }
    }
}
