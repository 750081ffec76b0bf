/*
 * The stand-in engine's page: its elements in a flat list, each with its tag and attributes (in
 * either quote style), under one document element. Members that nothing calls are one line each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class Document : Node, IDocument
    {
        public Document(string url, string html)
        {
            Url = url;
            Elements all = new Elements();
            // Only opening tags are matched. Closing tags, comments, doctype and text are skipped,
            // and no nesting is kept, whereas a browser builds a tree of elements and text.
            foreach (Match tag in Regex.Matches(html, @"<(\w+)([^>]*)>"))
            {
                all.Add(new Element(tag.Groups[1].Value, tag.Groups[2].Value, new Elements()));
            }
            // The document element here is a made-up HTML element that holds every tag of the
            // page. A browser's document element is the page's own html element.
            DocumentElement = new Element("html", "", all);
        }

        public string Url { get; }
        public IElement DocumentElement { get; }
        public IElementCollection Links { get { return DocumentElement.All.Where(element => element.TagName == "A" && element.HasAttribute("href")); } }
        public IElementCollection GetElementsByTagName(string name) => DocumentElement.GetElementsByTagName(name);

        public IElement Active { get; }
        public string ActiveLinkColor { get; set; }
        public IElementCollection Anchors { get; }
        public IElementCollection Applets { get; }
        public string Background { get; set; }
        public string BackColor { get; set; }
        public IElement Body { get; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public IDocumentType DocType { get; }
        public string Domain { get; }
        public string ForeColor { get; set; }
        public IElementCollection Forms { get; }
        public IElementCollection Images { get; }
        public IDOMImplementation Implementation { get; }
        public string LinkColor { get; set; }
        public IStylesheetList Stylesheets { get; }
        public string Title { get; set; }
        public string VisitedLinkColor { get; set; }
        public IWindow Window { get; }
        public IAttribute CreateAttribute(string name) => throw new NotSupportedException();
        public IElement CreateElement(string tagName) => throw new NotSupportedException();
        public IElement GetElementById(string id) => throw new NotSupportedException();
        public IElement GetElement(int x, int y) => throw new NotSupportedException();
        public void Write(string text) { }
        public string InvokeScript(string script) => throw new NotSupportedException();
        public event EventHandler LoadStopped;
    }

    public class Element : Node, IElement
    {
        private Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Element(string tagName, string attributeText, IElementCollection all)
        {
            TagName = tagName.ToUpperInvariant();
            All = all;
            // Only quoted values are read, so an unquoted attribute such as href=page.aspx is
            // dropped, while a browser keeps it. Values are not entity-decoded, so &amp; stays as
            // written. When a name repeats, the later value wins, where a browser keeps the first.
            foreach (Match attribute in Regex.Matches(attributeText, @"(\w+)\s*=\s*(?:""([^""]*)""|'([^']*)')"))
            {
                attributes[attribute.Groups[1].Value] = attribute.Groups[2].Value + attribute.Groups[3].Value;
            }
        }

        public string TagName { get; }
        public IElementCollection All { get; }
        public bool HasAttribute(string name) => attributes.ContainsKey(name);
        public string GetAttribute(string name) => HasAttribute(name) ? attributes[name] : "";
        public IElementCollection GetElementsByTagName(string name) => All.Where(element => element.TagName == name.ToUpperInvariant());

        /// <summary>
        /// Children, InnerText, InnerHTML and the other members below are never filled from the
        /// page. They stay null or zero, where a browser gives the element's real content and
        /// layout.
        /// </summary>
        public IElementCollection Children { get; }
        public int ClientWidth { get; }
        public int ClientHeight { get; }
        public int ScrollHeight { get; }
        public int ScrollWidth { get; }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        public int OffsetHeight { get; }
        public int OffsetWidth { get; }
        public int OffsetLeft { get; }
        public int OffsetTop { get; }
        public IElement OffsetParent { get; }
        public string InnerText { get; set; }
        public string InnerHTML { get; set; }
        public string OuterText { get; set; }
        public string OuterHTML { get; set; }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public bool Disabled { get; set; }
        public Stream ContentStream { get; }
        public IElement AppendChild(IElement child) => throw new NotSupportedException();
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
        public void SetAttribute(string name, string value) => attributes[name] = value;
    }

    public class Elements : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index] { get { return (IElement)this[index]; } set { this[index] = value; } }
        INode INodeList.this[int index] { get { return (INode)this[index]; } set { this[index] = value; } }
    }

    public static class ElementCollections
    {
        public static IElementCollection Where(this IElementCollection elements, Func<IElement, bool> wanted)
        {
            Elements selected = new Elements();
            selected.AddRange(elements.Cast<IElement>().Where(wanted).ToList());
            return selected;
        }
    }

    public abstract class Node : INode
    {
        public IAttributeCollection Attributes { get; }
        public INodeList ChildNodes { get; }
        public INode FirstChild { get; }
        public INode LastChild { get; }
        public string LocalName { get; }
        public INode Next { get; }
        public IDocument Owner { get; }
        public INode Parent { get; }
        public INode Previous { get; }
        public NodeType Type { get; }
        public string Value { get; set; }
        public IntPtr AccessibleObject { get; }
        public INode InsertBefore(INode newChild, INode refChild) => throw new NotSupportedException();
        public INode ReplaceChild(INode newChild, INode oldChild) => throw new NotSupportedException();
        public INode RemoveChild(INode child) => throw new NotSupportedException();
        public INode AppendChild(INode child) => throw new NotSupportedException();
        public void FireEvent(string eventName) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
    }
}
