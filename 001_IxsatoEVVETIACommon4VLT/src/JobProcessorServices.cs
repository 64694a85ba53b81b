/*
 * Implements IJobProcessorServices for running job handlers from a console process. It holds the
 * Vault connection and an optional Inventor server object, and writes each log and progress
 * message as a coloured, timestamped console line. Error texts are collected in Errors for the
 * caller to inspect after the job.
 */
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Collections.Generic;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class JobProcessorServices : IJobProcessorServices
    {
        private enum Reporter_Msgs { LOG_Verb, LOG_Info, LOG_ERROR, Progress }

        public JobProcessorServices(Connection vltCn, object inventorServer = null)
        {
            Connection = vltCn;
            InventorObject = inventorServer;
            Errors = new List<string>();

            // Written during construction, so every instance prints one start line.
            WriteOutput(Reporter_Msgs.LOG_Verb, "JobProcessor started on " + DateTime.Now.ToString("dddd, yyyy-MM-dd"));
        }

        public bool AllowRetry
        {
            get;
            set;
        }

        public object InventorObject
        {
            get;
            private set;
        }

        public Connection Connection
        {
            get;
            private set;
        }

        public List<string> Errors
        {
            get;
            private set;
        }

        public void Log(Exception ex, string msg)
        {
            // Only the exception's message text is kept; both error paths add to Errors before
            // printing.
            Errors.Add(msg + " " + ex.Message);
            WriteOutput(Reporter_Msgs.LOG_ERROR, msg + " " + ex.Message);
        }

        public void Log(string msg, MessageType msgType)
        {
            // Information maps to LOG_Info, and Error maps to LOG_ERROR plus an Errors entry; any
            // other MessageType prints as LOG_Verb.
            Reporter_Msgs msgTypeOut = Reporter_Msgs.LOG_Verb;
            if (msgType == MessageType.Information)
                msgTypeOut = Reporter_Msgs.LOG_Info;
            else if (msgType == MessageType.Error)
            {
                Errors.Add(msg);
                msgTypeOut = Reporter_Msgs.LOG_ERROR;
            }
            WriteOutput(msgTypeOut, msg);
        }

        public void ReportProgress(int percentComplete)
        {
            this.WriteOutput(Reporter_Msgs.Progress, string.Format("Completed: {0} %", percentComplete));
        }

        private void WriteOutput(Reporter_Msgs msgType, string msg)
        {
            // Colours are reset before and after the line so its colours do not carry into other
            // console output.
            Console.ResetColor();
            Console.BackgroundColor = ConsoleColor.DarkGray;
            switch (msgType)
            {
                case Reporter_Msgs.LOG_ERROR:
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    break;
                case Reporter_Msgs.LOG_Info:
                    Console.ForegroundColor = ConsoleColor.White;
                    break;
                case Reporter_Msgs.LOG_Verb:
                    Console.ForegroundColor = ConsoleColor.Green;
                    break;
                default:
                    Console.ForegroundColor = ConsoleColor.Cyan;
                    break;
            }
            Console.Write(DateTime.Now.ToString("HH:mm:ss.fff"));
            // PadRight(9) matches the length of "LOG_ERROR", the longest name, so "Progress"
            // becomes "Progress " and the message column lines up after the HH:mm:ss.fff time.
            Console.WriteLine(string.Format("|{0}|{1}", msgType.ToString().PadRight(9), msg));
            Console.ResetColor();
        }
    }
}
