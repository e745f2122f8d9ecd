// STAND-IN for Exchange Online, run in process behind the runspace of Runspaces.cs: the cmdlets
// Get-ExternalInOutlook and Set-ExternalInOutlook on one organisation, whose state lasts in a plain
// text file named by the environment variable STANDIN_EXCHANGE_FILE (default: a file in the temp
// folder). The file holds one line "Enabled=True" or "Enabled=False" and a line "AllowList=<entry>"
// an entry; a new organisation is disabled with an empty list.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace System.Management.Automation.Runspaces
{
    internal static class ExchangeOnline
    {
        private static string StateFile
        {
            get
            {
                string sFile = Environment.GetEnvironmentVariable("STANDIN_EXCHANGE_FILE");
                return string.IsNullOrEmpty(sFile) ? Path.Combine(Path.GetTempPath(), "standin-exchange-online.txt") : sFile;
            }
        }

        private static List<string> Entries(object values)
        {
            return ((IEnumerable)values).Cast<object>().Select(o => o.ToString()).ToList();
        }

        /// <summary>Command names match without regard to case, as in PowerShell.</summary>
        internal static void Run(Command cmd, Collection<PSObject> results, PipelineReader<object> errors)
        {
            string sFile = StateFile;
            bool blnEnabled = false;
            List<string> allowList = new List<string>();
            if (File.Exists(sFile))
            {
                foreach (string sLine in File.ReadAllLines(sFile).Where(l => l.Trim().Length > 0))
                {
                    string[] sPair = sLine.Split(new[] { '=' }, 2);
                    if (sPair[0].Trim() == "Enabled" && sPair.Length == 2) blnEnabled = bool.Parse(sPair[1].Trim());
                    else if (sPair[0].Trim() == "AllowList" && sPair.Length == 2) allowList.Add(sPair[1].Trim());
                    else throw new InvalidDataException("The organisation's state is damaged at line '" + sLine + "'.");
                }
            }

            if (string.Equals(cmd.CommandText, "Get-ExternalInOutlook", StringComparison.OrdinalIgnoreCase))
            {
                PSObject result = new PSObject();
                result.Members.Add(new PSMemberInfo("Enabled", blnEnabled));
                result.Members.Add(new PSMemberInfo("AllowList", new PSObject(allowList)));
                results.Add(result);
                return;
            }
            if (!string.Equals(cmd.CommandText, "Set-ExternalInOutlook", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The term '" + cmd.CommandText + "' is not recognized as the name of a cmdlet.");
            }

            foreach (KeyValuePair<string, object> parameter in cmd.Parameters)
            {
                if (string.Equals(parameter.Key, "Enabled", StringComparison.OrdinalIgnoreCase))
                {
                    blnEnabled = (bool)parameter.Value;
                }
                else if (string.Equals(parameter.Key, "AllowList", StringComparison.OrdinalIgnoreCase) && parameter.Value is IDictionary change)
                {
                    // @{remove=...} takes those entries out of the list.
                    List<string> removed = Entries(change["remove"]);
                    allowList.RemoveAll(s => removed.Contains(s, StringComparer.OrdinalIgnoreCase));
                }
                else if (string.Equals(parameter.Key, "AllowList", StringComparison.OrdinalIgnoreCase))
                {
                    allowList = Entries(parameter.Value);
                }
                else
                {
                    throw new InvalidOperationException("A parameter cannot be found that matches parameter name '" + parameter.Key + "'.");
                }
            }

            // The service's limits: at most 30 entries, and all entries together at most 1 KB.
            if (allowList.Count > 30 || allowList.Sum(s => s.Length) > 1024)
            {
                errors.Write(new ErrorRecord(new ArgumentException("The AllowList can hold at most 30 entries, and at most 1 KB in all.")));
                return;
            }
            File.WriteAllLines(sFile, new[] { "Enabled=" + blnEnabled }.Concat(allowList.Select(s => "AllowList=" + s)));
        }
    }
}
