/*
 * Renders NLog events as log4j-style XML event fragments for log viewers and adds full exception
 * details. ViewerWithExceptionLayout reuses the log4j XML layout but swaps its renderer, through
 * reflection, for ViewerWithExceptionRenderer. The renderer writes the event with XmlWriter into a
 * private buffer, using random namespace URIs for the log4j and nlog prefixes. It then strips
 * those namespace declarations and appends the text to NLog's builder. ExceptionDetailsToString
 * produces the exception text, including a filtered stack trace, which is stored as a throwable
 * data property.
 */
using NLog;
using NLog.Layouts;
using NLog.LayoutRenderers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

namespace Elronex.AlphaControl.Foundation.NLogTarget
{
    public class ViewerWithExceptionLayout : Log4JXmlEventLayout
    {
        public ViewerWithExceptionLayout()
        {
            // Replaces the base layout's Renderer value by reflection, so output comes from
            // ViewerWithExceptionRenderer while the rest of the layout is inherited.
            typeof (Log4JXmlEventLayout).GetProperty("Renderer").SetValue(this,
                new ViewerWithExceptionRenderer(), BindingFlags.Default, null, null,
                null);
        }
    }

    public class ViewerWithExceptionRenderer : Log4JXmlEventLayoutRenderer
    {
        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            // Fragment conformance lets the writer emit a lone element without an XML declaration;
            // IndentXml switches two-space indentation on or off.
            var xmlWriterSettings = new XmlWriterSettings
            {
                Indent = IndentXml,
                ConformanceLevel = ConformanceLevel.Fragment,
                IndentChars = "  "
            };

            StringBuilder stringBuilder = new StringBuilder();

            using (var xtw = XmlWriter.Create(stringBuilder, xmlWriterSettings))
            {
                // The random namespace is declared here, and on the nlog attribute below, so the
                // prefixes form valid XML; both declarations are removed from the text after
                // writing.
                xtw.WriteStartElement("log4j", "event", dummyNamespace);
                xtw.WriteAttributeString("xmlns", "nlog", null, dummyNLogNamespace);

                // Local convention.
                xtw.WriteAttributeString("logger", logEvent.LoggerName);
                xtw.WriteAttributeString("level", logEvent.Level.Name.ToUpper(CultureInfo.InvariantCulture));

                // Milliseconds between the UTC event time and the epoch base, so an event 1.5
                // seconds after the base gives "1500". Subtraction ignores the base's Unspecified
                // kind.
                var ts = logEvent.TimeStamp.ToUniversalTime() - log4jDateBase;
                xtw.WriteAttributeString("timestamp",
                    Convert.ToString((long) ts.TotalMilliseconds, CultureInfo.InvariantCulture));
                // Reads the thread running the renderer, not a thread id stored in the event.
                xtw.WriteAttributeString("thread", Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture));

                xtw.WriteElementString("log4j", "message", dummyNamespace, logEvent.FormattedMessage);
                // Short exception summary as an element, made of the exception's type name and the
                // event's Message property; the full text goes into the properties block below.
                if (logEvent.Exception != null)
                {
                    // NLogViewer recognize 'exception' 'throwable' 'exception-message' 'exception-stacktrace' element property names.

                    xtw.WriteElementString("log4j", "throwable", dummyNamespace,
                        String.Format("{0}: {1}", logEvent.Exception.GetType(), logEvent.Message));
                }

                if (IncludeNdc)
                {
                    xtw.WriteElementString("log4j", "NDC", dummyNamespace,
                        String.Join(NdcItemSeparator, NLog.NestedDiagnosticsContext.GetAllMessages()));
                }

                // Location info uses the event's captured user stack frame; the class attribute is
                // left out for methods with no declaring type.
                if (IncludeCallSite || IncludeSourceInfo)
                {
                    var stackFrame = logEvent.UserStackFrame;
                    var methodBase = stackFrame.GetMethod();
                    var callerClassType = methodBase.DeclaringType;

                    xtw.WriteStartElement("log4j", "locationInfo", dummyNamespace);

                    if (callerClassType != null)
                    {
                        xtw.WriteAttributeString("class", callerClassType.FullName);
                    }

                    xtw.WriteAttributeString("method", methodBase.ToString());

                    if (IncludeSourceInfo)
                    {
                        xtw.WriteAttributeString("file", stackFrame.GetFileName());
                        xtw.WriteAttributeString("line",
                            stackFrame.GetFileLineNumber().ToString(CultureInfo.InvariantCulture));
                    }

                    xtw.WriteEndElement();

                    // Nested inside the call-site branch, so the sequence number and assembly are
                    // written only when call-site or source info is also enabled.
                    if (IncludeNLogData)
                    {
                        xtw.WriteElementString("nlog", "eventSequenceNumber", dummyNLogNamespace,
                            logEvent.SequenceID.ToString(CultureInfo.InvariantCulture));

                        xtw.WriteStartElement("nlog", "locationInfo", dummyNLogNamespace);

                        if (callerClassType != null)
                        {
                            xtw.WriteAttributeString("assembly", callerClassType.Assembly.FullName);
                        }

                        xtw.WriteEndElement();
                    }
                }

                xtw.WriteStartElement("log4j", "properties", dummyNamespace);

                // Each configured parameter becomes a name/value data element rendered against
                // this event.
                foreach (var parameter in InternalParameters)
                {
                    xtw.WriteStartElement("log4j", "data", dummyNamespace);
                    xtw.WriteAttributeString("name", parameter.Name);
                    xtw.WriteAttributeString("value", parameter.Layout.Render(logEvent));
                    xtw.WriteEndElement();
                }

                xtw.WriteStartElement("log4j", "data", dummyNamespace);
                xtw.WriteAttributeString("name", "log4japp");
                xtw.WriteAttributeString("value", AppInfo);
                xtw.WriteEndElement();

                xtw.WriteStartElement("log4j", "data", dummyNamespace);
                xtw.WriteAttributeString("name", "log4jmachinename");
                xtw.WriteAttributeString("value", Environment.MachineName);
                xtw.WriteEndElement();

                if (logEvent.Exception != null)
                {
                    xtw.WriteStartElement("log4j", "data", dummyNamespace);
                    xtw.WriteAttributeString("name", "throwable");
                    xtw.WriteAttributeString("value", this.ExceptionDetailsToString(logEvent));
                    xtw.WriteEndElement();
                }

                // Closes the properties element, then the event element.
                xtw.WriteEndElement();

                xtw.WriteEndElement();

                // Flush moves all buffered output into stringBuilder before the text replacements
                // below.
                xtw.Flush();

                // The unique URIs make these replacements match only the writer's own
                // declarations, which leaves the log4j: and nlog: prefixes without xmlns
                // attributes.
                stringBuilder.Replace(String.Format(" xmlns:log4j=\"{0}\"", dummyNamespace), String.Empty);
                stringBuilder.Replace(String.Format(" xmlns:nlog=\"{0}\"", dummyNLogNamespace), String.Empty);

                builder.Append(stringBuilder.ToString());
            }
        }

        /// <summary>
        /// Builds the full exception text from Exception.ToString, then, when NLog captured a stack
        /// trace, one line per frame. Each frame line is four spaces, the return type, the
        /// declaring type and the method with its generic arguments, e.g. "    Void
        /// Ns.Type.Run&lt;Int32,String&gt;".
        /// </summary>
        private string ExceptionDetailsToString(LogEventInfo logEvent)
        {
            StringBuilder builder = new StringBuilder(255);
            builder.AppendLine(logEvent.Exception.ToString());

            if (logEvent.HasStackTrace)
            {
                builder.AppendLine("StackTrace: ");
                foreach (StackFrame stackFrame in logEvent.StackTrace.GetFrames())
                {
                    MethodBase method = stackFrame.GetMethod();

                    // Skips frames whose declaring type's full name contains "NLog.", which drops
                    // the logging framework's own frames.
                    if (method.DeclaringType != null && method.DeclaringType.FullName.Contains("NLog."))
                    {
                        continue;
                    }

                    builder.Append("    ");

                    MethodInfo methodInfo = method as MethodInfo;
                    if (methodInfo != null)
                    {
                        builder.Append(methodInfo.ReturnType.Name + " ");
                    }

                    if (method.DeclaringType != null)
                    {
                        builder.Append(method.DeclaringType.FullName + ".");
                    }
                    builder.Append(method.Name);
                    // Joins the generic argument names with commas; first suppresses the separator
                    // before the first name.
                    if (method.IsGenericMethod)
                    {
                        Type[] genericArguments = method.GetGenericArguments();
                        builder.Append("<");
                        bool first = true;
                        for (int i = 0; i < genericArguments.Length; i++)
                        {
                            if (!first)
                            {
                                builder.Append(",");
                            }
                            else
                            {
                                first = false;
                            }
                            builder.Append(genericArguments[i].Name);
                        }
                        builder.Append(">");
                    }
                    builder.AppendLine();
                }
            }

            // Trim drops the trailing newline after the last frame.
            return builder.ToString().Trim();
        }

        /// <summary>
        /// Reads and writes the Parameters property found by reflection on this type, including
        /// non-public members, and casts it to the parameter list.
        /// </summary>
        internal IList<NLog.Targets.NLogViewerParameterInfo> InternalParameters
        {
            get
            {
                return (IList<NLog.Targets.NLogViewerParameterInfo>) typeof (ViewerWithExceptionRenderer)
                    .GetProperty("Parameters", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .GetValue(this, BindingFlags.NonPublic | BindingFlags.Instance, null, null,
                        null);
            }
            set
            {
                typeof (ViewerWithExceptionRenderer)
                    .GetProperty("Parameters", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(this, value, BindingFlags.NonPublic | BindingFlags.Instance, null,
                        null, null);
            }
        }

        /// <summary>
        /// A fresh GUID each process; the two URIs differ, so each prefix has its own namespace.
        /// </summary>
        private static readonly string dummyNamespace = "http://nlog-project.org/dummynamespace/" + Guid.NewGuid();
        private static readonly string dummyNLogNamespace = "http://nlog-project.org/dummynamespace/" + Guid.NewGuid();
        /// <summary>
        /// Kind is Unspecified; the value is only used as a subtraction base.
        /// </summary>
        private static readonly DateTime log4jDateBase = new DateTime(1970, 1, 1);
    }
}
