using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace shutdownBlocker
{
    public static class RichTextBoxNative
    {
        // The start and text of each link inserted into each box.
        private static Dictionary<RichTextBox, Dictionary<int, string>> links = new Dictionary<RichTextBox, Dictionary<int, string>>();

        /// <summary>
        /// Inserts the text at the caret, styled as a link. A left click on it raises the box's
        /// LinkClicked with the text as LinkText.
        /// </summary>
        public static void InsertLink(RichTextBox box, string text)
        {
            if (!links.ContainsKey(box))
            {
                links.Add(box, new Dictionary<int, string>());
                box.MouseClick += linkClick;
                // Mono drops the text's formatting when the box's handle is made, so the links are
                // styled again whenever the box is shown.
                box.VisibleChanged += (sender, e) => styleLinks(box);
            }
            int start = box.SelectionStart;
            box.SelectedText = text;
            links[box][start] = text;
            styleLinks(box);
            // Text typed after the link is plain.
            box.SelectionColor = box.ForeColor;
            box.SelectionFont = box.Font;
        }

        private static void styleLinks(RichTextBox box)
        {
            int selectionStart = box.SelectionStart;
            int selectionLength = box.SelectionLength;
            foreach (KeyValuePair<int, string> link in links[box])
            {
                box.Select(link.Key, link.Value.Length);
                box.SelectionColor = Color.Blue;
                box.SelectionFont = new Font(box.Font, FontStyle.Underline);
            }
            box.Select(selectionStart, selectionLength);
        }

        private static void linkClick(object sender, MouseEventArgs e)
        {
            RichTextBox box = (RichTextBox)sender;
            int index = box.GetCharIndexFromPosition(e.Location);
            foreach (KeyValuePair<int, string> link in links[box])
            {
                if (e.Button == MouseButtons.Left && index >= link.Key && index < link.Key + link.Value.Length)
                {
                    // OnLinkClicked is protected; it raises the box's own LinkClicked event.
                    typeof(RichTextBox).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(box, new object[] { new LinkClickedEventArgs(link.Value) });
                }
            }
        }
    }
}
