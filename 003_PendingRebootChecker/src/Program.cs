/*
 * Reads Summary.txt from the folder given as the first argument, finds its "Rules report file"
 * line and loads that report as XML to collect the page title and the message of each
 * RunRuleResult marked Failed. When failures exist, they are listed with numbers under the title
 * in an error box and the exit code stays -1; otherwise the code returns 0. Any exception is
 * swallowed, which leaves -1 and a generic configuration-check message.
 */
namespace PendingRebootChecker {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;
    using System.Xml;
    using System.Security;
    using System.Security.Permissions;
    using System.Xml.XPath;

    class Program {
        static int Main(string[] args) {
            int ExitCode           = -1;
            string ErrorMessage    = String.Empty;
            	
            try {
                // A missing args[0] or a missing Summary.txt throws here and ends up in the catch,
                // so the exit code stays -1.
                string fileSummary         = args[0] + "\\Summary" + ".txt";
                List<string> FailedRules = null;
                //Skipping XmlNamespaceManager nsmgr thanks to SelectNodes("html/xml/RunRuleResults/group/RunRuleResult");
                string[] lines = System.IO.File.ReadAllLines(fileSummary);
                string strGroupTitle = string.Empty;
                string strGroupTitleSummary = string.Empty;
                string beforeString=string.Empty;
                // If several lines carry the prefix, the last one wins, and each match loads the
                // report twice.
                foreach (string line in lines){
                    if(line.StartsWith("Rules report file"))
                    {
                        FailedRules = ReadXml(line.Replace("Rules report file:", "").Trim());
                        strGroupTitle= ReadGroupDes(line.Replace("Rules report file:", "").Trim());
                    }
                }

                if (FailedRules != null)
                {
                    strGroupTitleSummary = strGroupTitleSummary + strGroupTitle + " resulted in : \n";
                    beforeString = strGroupTitleSummary;
                    int i=1;
                    foreach (string s in FailedRules) {
                        strGroupTitleSummary = strGroupTitleSummary + (i++).ToString() + ".  ";
                        strGroupTitleSummary = strGroupTitleSummary + s;
                        strGroupTitleSummary = strGroupTitleSummary + "\n";

                    }
                } 
                // The summary only grows past beforeString when a failed rule was appended; with
                // no report line both strings are empty, so that also counts as success. Two
                // failures give "Title resulted in : \n1.  msgA\n2.  msgB\n".
                if (strGroupTitleSummary.Equals(beforeString))
                {
                    ExitCode = 0;//SUCCESS
                }
                else {
						ErrorMessage = strGroupTitleSummary+ "\n \n"+"ElriDex installation will abort now, please take corrective action(s). Please restart the system and install ElriDex setup again. If problem persists contact ElriDex support team.";
                }





            } catch { 
            }
            
            // This is also reached after an exception, where ErrorMessage is still empty, so the
            // generic text below is shown.
            if (ExitCode != 0)
            {//Show Error and Exit
                if (String.IsNullOrEmpty(ErrorMessage)) {
					ErrorMessage = "SQL Express Configuration Check Failed. ElriDex installation will abort now. Please restart the system and install ElriDex setup again. If problem persists contact ElriDex support team.";
                }
                MessageBox.Show(ErrorMessage, "ElriDex Installation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ExitCode;
        }


        static string ReadGroupDes(string PathToHtmlFile) {
            XmlDocument htmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the report are not
            // fetched.
            htmlDoc.XmlResolver = null;
            htmlDoc.Load(PathToHtmlFile);
           
            // The path is relative to the document node, so the root element must be html; a
            // missing title gives null and InnerText throws into Main's catch.
            XmlNode nde = htmlDoc.SelectSingleNode("html/head/title");
            
            return nde.InnerText;
        }

        //<RunRuleResult id="3" result="Failed" message="PROPERTIES_WINDOWS_INSTALLER Must Be Set To '3.0.8100', But It Is '3.1.2001.0'.">
        static List<string> ReadXml(string PathToHtmlFile) {
            List<string> FailedRules = new List<string>();
            XmlDocument htmlDoc = new XmlDocument();
            htmlDoc.XmlResolver = null;
            htmlDoc.Load(PathToHtmlFile);
            XmlNodeList RunRuleResultNodes = htmlDoc.SelectNodes("html/xml/RunRuleResults/group/RunRuleResult");

            foreach (XmlNode RunRuleResultNode in RunRuleResultNodes)
            { //check for each node w/ result = Failed, and then gather Message attribute(as a list of strings) for all those nodes and Return the list
                // The match is case-sensitive, and a node without a result or message attribute
                // throws, which Main treats as failure.
                if (RunRuleResultNode.Attributes["result"].Value.Equals("Failed"))
                {
                    FailedRules.Add(RunRuleResultNode.Attributes["message"].Value);
                }
            }

            return FailedRules;
        }

    }
}
