// Stands in for Zalbevan Desktop's plug-in API: tracing, tasks and the string and assembly helpers.
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    public static class Tracer
    {
        public static void Trace(String message) => Console.WriteLine($"Trace: {message}");

        public static void Warning(String message) => Console.WriteLine($"Warning: {message}");

        public static void Error(String message, Exception exception) => Console.WriteLine($"Error: {message}: {exception}");
    }

    public static class Helpers
    {
        private static readonly List<Task> tasks = new List<Task>();

        public static Boolean IsMacintosh() => OperatingSystem.IsMacOS();

        public static Task StartNewTask(Action action, TaskCreationOptions options)
        {
            var task = Task.Factory.StartNew(action, CancellationToken.None, options, TaskScheduler.Default);
            lock (tasks)
            {
                tasks.Add(task);
            }
            return task;
        }

        /// <summary>
        /// Lets the host wait until every task started so far has ended.
        /// </summary>
        public static void WaitForStartedTasks()
        {
            Task[] started;
            lock (tasks)
            {
                started = tasks.ToArray();
                tasks.Clear();
            }
            Task.WaitAll(started);
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Splits on the delimiter; a field in double quotes keeps its delimiters and loses the quotes.
        /// </summary>
        public static String[] SplitCsv(this String text, Char delimiter)
        {
            var fields = new List<String>();
            var field = new StringBuilder();
            var quoted = false;
            foreach (var c in text)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == delimiter && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        public static Boolean TryParseDouble(this String text, out Double value) => Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        public static Boolean IsNullOrEmpty(this String text) => String.IsNullOrEmpty(text);

        public static String SplitWords(this String text) => Regex.Replace(text, "(?<=[a-z])(?=[A-Z])", " ");

        public static String FirstCharToUpper(this String text) => text.IsNullOrEmpty() ? text : Char.ToUpperInvariant(text[0]) + text.Substring(1);
    }

    public static class AssemblyExtensions
    {
        /// <summary>
        /// The embedded resource whose name ends with the file name.
        /// </summary>
        public static Stream GetStream(this Assembly assembly, String fileName) => assembly.GetManifestResourceNames().Where(name => name.EndsWith(fileName, StringComparison.Ordinal)).Select(assembly.GetManifestResourceStream).FirstOrDefault();
    }
}
