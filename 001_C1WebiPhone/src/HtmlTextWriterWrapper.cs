/*
 * Forwards attribute, style and text calls to the wrapped writer without change, and counts the
 * tags it opens and closes. EndRender uses that count to close the tags still open.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace C1.Web.iPhone
{
    /// <summary>
    /// Passes rendering calls to an HtmlTextWriter and keeps count of the tags it opened, so that
    /// EndRender closes those that are still open.
    /// </summary>
    public class HtmlTextWriterWrapper
    {
        /// <summary>
        /// Tags opened directly on this writer are not counted, so EndRender leaves them open.
        /// </summary>
        public readonly HtmlTextWriter writer;
        /// <summary>
        /// Opening a tag adds one and closing a tag takes one away, so this is the number of tags
        /// still open through the wrapper.
        /// </summary>
        private int _openTags;

        public HtmlTextWriterWrapper(HtmlTextWriter writer)
        {
            this.writer = writer;
        }

        public void AddAttribute(HtmlTextWriterAttribute key, string value)
        {
            writer.AddAttribute(key, value);
        }

        public void AddAttribute(string name, string value)
        {
            writer.AddAttribute(name, value);
        }

        public void AddStyleAttribute(HtmlTextWriterStyle key, string value)
        {
            writer.AddStyleAttribute(key, value);
        }

        public void AddStyleAttribute(string name, string value)
        {
            writer.AddStyleAttribute(name, value);
        }

        public void RenderBeginTag(HtmlTextWriterTag tag)
        {
            writer.RenderBeginTag(tag);
            _openTags++;
        }

        public void RenderBeginTag(string tagName)
        {
            writer.RenderBeginTag(tagName);
            _openTags++;
        }

        public void RenderEndTag()
        {
            writer.RenderEndTag();
            _openTags--;
        }

        public void Write(string text)
        {
            writer.Write(text);
        }

        public void WriteEncodedText(string text)
        {
            writer.WriteEncodedText(text);
        }

        /// <summary>
        /// For example, opening a div and a span and then closing the span leaves the count at 1,
        /// so this closes the div.
        /// </summary>
        public void EndRender()
        {
            while (_openTags > 0)
                RenderEndTag();
        }
    }
}
