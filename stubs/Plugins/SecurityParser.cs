// Stand-in for Mono's Mono.Xml.SecurityParser: reads XML into System.Security.SecurityElement with .NET's XmlReader.
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            root = null;
            var settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            settings.DtdProcessing = DtdProcessing.Ignore;
            var stack = new Stack<SecurityElement>();
            var texts = new Stack<StringBuilder>();
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            var element = new SecurityElement(reader.Name);
                            bool empty = reader.IsEmptyElement;
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
                                } while (reader.MoveToNextAttribute());
                                reader.MoveToElement();
                            }
                            if (stack.Count > 0)
                                stack.Peek().AddChild(element);
                            else
                                root = element;
                            if (!empty)
                            {
                                stack.Push(element);
                                texts.Push(new StringBuilder());
                            }
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.SignificantWhitespace:
                            if (texts.Count > 0)
                                texts.Peek().Append(reader.Value);
                            break;
                        case XmlNodeType.EndElement:
                            var text = texts.Pop();
                            var done = stack.Pop();
                            // SecurityElement keeps its text escaped and unescapes it when read.
                            if (text.Length > 0)
                                done.Text = SecurityElement.Escape(text.ToString());
                            break;
                    }
                }
            }
        }

        public SecurityElement ToXml()
        {
            return root;
        }
    }
}
