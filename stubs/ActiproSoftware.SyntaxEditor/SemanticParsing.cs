// Stands in for the editor control's semantic parser service (runs each request at once, on the caller's thread).
using System;
using System.Collections;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>The result of a semantic parse.</summary>
    public interface ISemanticParseData { }

    /// <summary>Something that receives the result of a semantic parse.</summary>
    public interface ISemanticParseDataTarget
    {
        string Guid { get; }
        void NotifySemanticParseComplete(SemanticParserServiceRequest request);
    }

    public interface ISemanticParserServiceProcessor
    {
        void Process(SemanticParserServiceRequest request);
    }

    [Flags]
    public enum SemanticParseFlags
    {
        None = 0,
    }

    public class SemanticParserServiceRequest
    {
        public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags,
            ISemanticParserServiceProcessor processor, ISemanticParseDataTarget target)
        {
            Priority = priority;
            Document = document;
            ParseTextRange = parseTextRange;
            Flags = flags;
            Processor = processor;
            Target = target;
            ParseHashKey = GetParseHashKey(document, target);
            if (document != null)
            {
                TextBufferReader = new StringTextBufferReader(document.Text, 0, 0);
                Filename = document.Filename;
            }
        }

        public int Priority { get; private set; }
        public Document Document { get; private set; }
        public TextRange ParseTextRange { get; private set; }
        public SemanticParseFlags Flags { get; private set; }
        public ISemanticParserServiceProcessor Processor { get; private set; }
        public ISemanticParseDataTarget Target { get; private set; }
        public string ParseHashKey { get; private set; }
        public ISemanticParseData SemanticParseData { get; set; }
        public ITextBufferReader TextBufferReader { get; private set; }
        public string Filename { get; private set; }

        public static string GetParseHashKey(Document document, ISemanticParseDataTarget target)
        {
            return (document != null ? document.Guid : "") + "|" + (target != null ? target.Guid : "");
        }
    }

    /// <summary>
    /// Runs semantic parse requests. Here each request runs at once on the caller's thread,
    /// so a wait always finds it done.
    /// </summary>
    public static class SemanticParserService
    {
        private static readonly Hashtable pending = Hashtable.Synchronized(new Hashtable());

        public static bool IsRunning { get; private set; }

        public static void Start() { IsRunning = true; }

        public static void Stop() { IsRunning = false; }

        public static void Parse(SemanticParserServiceRequest request)
        {
            if (request == null || request.Processor == null) return;
            pending[request.ParseHashKey] = request;
            try
            {
                request.Processor.Process(request);
                if (request.Target != null) request.Target.NotifySemanticParseComplete(request);
            }
            finally
            {
                pending.Remove(request.ParseHashKey);
            }
        }

        /// <summary>True when no request of that key is still running.</summary>
        public static bool WaitForParse(string parseHashKey, int timeout)
        {
            return !pending.ContainsKey(parseHashKey ?? "");
        }
    }
}
