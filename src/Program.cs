/*
 * Starts the application with MainForm and routes exceptions raised on the UI thread to a handler.
 * The handler shows the exception in a message box and then appends a text record to errors.log in
 * the startup directory. The record is built recursively, so every inner exception is included and
 * each nested level is indented further.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace ProjectNameSpace
{
    static class Program
    {
        /// <summary>
        /// Resolved once when the class is initialised, so the log always sits in the executable's
        /// directory whatever the working directory is.
        /// </summary>
        private static string logFilePath = Application.StartupPath + @"\errors.log";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Subscribed before Run so exceptions thrown in UI event handlers reach this handler
            // instead of the default error dialog.
            Application.ThreadException += Application_ThreadException;
            Application.Run(new MainForm());
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// This is the backup handler for any unhandled exception we have with
        /// our control and application.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // The message box comes first; the record is written only after the user dismisses it.
            MessageBox.Show(e.Exception.Message, "Unhandled Thread Exception");
            LogExeptionToFile(e.Exception);
        }

        //---------------------------------------------------------------------
        // Запись ошибки в файл журнала
        private static void LogExeptionToFile(Exception e)
        {
            // вывод
            string exString = CreateExceptionString(e);
            // Append mode creates the file when it is missing and adds each record after earlier
            // ones; the using blocks flush and close the file after every record.
            using (FileStream fs = new FileStream(Path.GetFullPath(logFilePath), FileMode.Append, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs))
            {
                sw.WriteLine(exString);
            }
        }
        //-------------------------------------------------------
        // Получить строку журнала ошибки из исключения.
        public static string CreateExceptionString(Exception e)
        {
            StringBuilder sb = new StringBuilder();
            CreateExceptionString(sb, e, string.Empty);
            return sb.ToString();
        }

        //-------------------------------------------------------
        // Создать сообщение об исключении для строки
        private static void CreateExceptionString(StringBuilder sb, Exception e, string indent)
        {
            // The public overload passes an empty indent, so only nested calls, which always
            // arrive with a non-empty indent, get the "Inner " prefix; a null indent is treated
            // like the top level.
            if (indent == null)
            { indent = string.Empty; }
            else if (indent.Length > 0)
            {sb.AppendFormat("{0}Inner ", indent);}
            sb.AppendFormat("Exception Found:\n{0}Type: {1}", indent, e.GetType().FullName);
            sb.AppendFormat("\n{0}Message: {1}", indent, e.Message);
            sb.AppendFormat("\n{0}Source: {1}", indent, e.Source);
            sb.AppendFormat("\n{0}Stacktrace: {1}", indent, e.StackTrace);

            // Рекурсия в случае внутреннего исключения
            if (e.InnerException != null)
            {
                // Each level adds two spaces; e.g. an exception with one inner exception yields a
                // second block whose lines start with two spaces and whose header reads "  Inner
                // Exception Found:".
                sb.Append("\n");
                CreateExceptionString(sb, e.InnerException, indent + "  ");
            }
        }
    }
}
