// STAND-IN for Windows PowerShell's System.Management.Automation (part of the remote session to
// Exchange Online, see ExchangeOnline.cs): the credential and result objects that Form1 uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;

namespace System.Management.Automation
{
    public sealed class PSCredential
    {
        internal readonly string UserName;
        internal readonly SecureString Password;

        public PSCredential(string userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }
    }

    public class PSMemberInfo
    {
        internal PSMemberInfo(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }

    public class PSMemberInfoCollection<T> where T : PSMemberInfo
    {
        private readonly List<T> members = new List<T>();

        /// <summary>Member names match without regard to case, as in PowerShell.</summary>
        public T this[string name]
        {
            get { return members.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        internal void Add(T member)
        {
            members.Add(member);
        }
    }

    public class PSObject
    {
        private readonly object baseObject;

        public PSObject() { }

        public PSObject(object obj)
        {
            baseObject = obj;
        }

        public PSMemberInfoCollection<PSMemberInfo> Members { get; } = new PSMemberInfoCollection<PSMemberInfo>();

        /// <summary>A multi-valued object prints as its values joined by single spaces, as in PowerShell.</summary>
        public override string ToString()
        {
            if (baseObject is IEnumerable values && !(baseObject is string))
            {
                return string.Join(" ", values.Cast<object>());
            }
            return baseObject?.ToString() ?? string.Empty;
        }
    }

    public class ErrorDetails
    {
        public string Message { get; }
    }

    public class ErrorRecord
    {
        public ErrorRecord(Exception exception)
        {
            Exception = exception;
        }

        public ErrorDetails ErrorDetails { get; }
        public Exception Exception { get; }

        public override string ToString()
        {
            return Exception.Message;
        }
    }

    public class PSDataStreams
    {
        public Collection<ErrorRecord> Error { get; } = new Collection<ErrorRecord>();
    }

    /// <summary>Only so that Form1's CreateErrMsg compiles: nothing runs a PowerShell object here.</summary>
    public sealed class PowerShell
    {
        public PSDataStreams Streams { get; } = new PSDataStreams();
    }
}
