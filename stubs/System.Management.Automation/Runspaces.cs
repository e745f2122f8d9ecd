// STAND-IN for Windows PowerShell's remoting (System.Management.Automation.Runspaces): a runspace
// "connected" to the in-process Exchange Online of ExchangeOnline.cs. Only the members Form1 uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation.Remoting;
using System.Net;
using System.Text;

namespace System.Management.Automation.Remoting
{
    public class PSSessionOption
    {
        public TimeSpan IdleTimeout { get; set; }
    }
}

namespace System.Management.Automation.Runspaces
{
    public enum AuthenticationMechanism { Default, Basic }

    public sealed class WSManConnectionInfo
    {
        internal readonly Uri ConnectionUri;
        internal readonly PSCredential Credential;

        /// <summary>
        /// The shell URI is ignored in this stub, unlike PowerShell, which stores it as the
        /// connection's ShellUri to choose the remote shell.
        /// </summary>
        public WSManConnectionInfo(Uri uri, string shellUri, PSCredential credential)
        {
            ConnectionUri = uri;
            Credential = credential;
        }

        public AuthenticationMechanism AuthenticationMechanism { get; set; }
        public bool SkipCACheck { get; set; }
        public bool SkipCNCheck { get; set; }
        public bool NoEncryption { get; set; }
        public int MaximumConnectionRedirectionCount { get; set; }

        /// <summary>
        /// Does nothing in this stub, so IdleTimeout has no effect; PowerShell copies the session
        /// options onto the connection info.
        /// </summary>
        public void SetSessionOptions(PSSessionOption options) { }
    }

    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(WSManConnectionInfo connectionInfo)
        {
            return new Runspace(connectionInfo);
        }
    }

    public class Runspace : IDisposable
    {
        private readonly WSManConnectionInfo connectionInfo;
        internal bool IsOpen;

        internal Runspace(WSManConnectionInfo connectionInfo)
        {
            this.connectionInfo = connectionInfo;
        }

        /// <summary>
        /// Accepts only "Bearer " and a token for the endpoint (scheme and host of its URI) issued to
        /// the credential's user, as the sign-in stand-in writes them: base64 of "resource|user|tenant".
        /// </summary>
        public void Open()
        {
            string sResource = connectionInfo.ConnectionUri.GetLeftPart(UriPartial.Authority);
            string sPassword = new NetworkCredential(string.Empty, connectionInfo.Credential.Password).Password;
            string[] sParts = new string[0];
            try
            {
                if (sPassword.StartsWith("Bearer "))
                {
                    sParts = Encoding.UTF8.GetString(Convert.FromBase64String(sPassword.Substring(7))).Split('|');
                }
            }
            catch (FormatException) { }
            if (sParts.Length != 3 || sParts[0] != sResource ||
                !string.Equals(sParts[1], connectionInfo.Credential.UserName, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Connecting to remote server " + connectionInfo.ConnectionUri.Host +
                    " failed with the following error message : Access is denied.");
            }
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        public void Dispose()
        {
            Close();
        }

        public Pipeline CreatePipeline()
        {
            return new Pipeline(this);
        }
    }

    public class Command
    {
        public Command(string command)
        {
            CommandText = command;
        }

        internal string CommandText { get; }

        /// <summary>Parameter names match without regard to case, as in PowerShell.</summary>
        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }

    public class PipelineReader<T>
    {
        private readonly Queue<T> items = new Queue<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public Collection<T> ReadToEnd()
        {
            Collection<T> all = new Collection<T>(new List<T>(items));
            items.Clear();
            return all;
        }

        internal void Write(T item)
        {
            items.Enqueue(item);
        }
    }

    public class Pipeline : IDisposable
    {
        private readonly Runspace runspace;

        internal Pipeline(Runspace runspace)
        {
            this.runspace = runspace;
        }

        public Collection<Command> Commands { get; } = new Collection<Command>();
        public PipelineReader<object> Error { get; } = new PipelineReader<object>();
        public bool HadErrors { get; private set; }

        /// <summary>Runs each command against the organisation; a refused change goes to Error.</summary>
        public Collection<PSObject> Invoke()
        {
            if (!runspace.IsOpen)
            {
                throw new InvalidOperationException("The runspace is not open.");
            }
            Collection<PSObject> results = new Collection<PSObject>();
            foreach (Command cmd in Commands)
            {
                ExchangeOnline.Run(cmd, results, Error);
            }
            HadErrors = Error.Count > 0;
            return results;
        }

        /// <summary>
        /// Does nothing in this stub, unlike PowerShell, which stops a running pipeline; Invoke
        /// here always runs to the end before returning.
        /// </summary>
        public void Stop() { }

        public void Dispose() { }
    }
}
