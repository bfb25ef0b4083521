using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace framework_business.tests
{
    /// <summary>
    /// What the document tests share: the pal_Template rows the documents are built from, the text
    /// of a PDF (pdftotext) and the mails in the pickup folder of tests/App.config.
    /// </summary>
    public static class Documents
    {
        public const string MailFolder = "/tmp/fb-services/mail";

        /// <summary>
        /// Makes sure the template of this type and name holds this content.
        /// </summary>
        public static void Template(pNums.TemplateType type, string name, string content)
        {
            ArrayList found = xData.GetTypedByCriteriaSpecific("recId", typeof(oTemplate), "templateTypeId,templateName", (int)type + "," + name);
            oTemplate template = found.Count > 0 ? (oTemplate)found[0] : new oTemplate { templateTypeId = (int)type, templateName = name };
            if (found.Count > 0 && template.templateContent == content)
                return;
            template.templateContent = content;
            if (found.Count > 0)
                xData.UpdateTyped("recId", template.recId.ToString(), typeof(oTemplate), template);
            else
                xData.SaveTyped("recId", typeof(oTemplate), template);
        }

        /// <summary>
        /// The PDF's text with its white space run together.
        /// </summary>
        public static string Text(string pdf)
        {
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return Regex.Replace(text, @"\s+", " ");
            }
        }

        /// <summary>
        /// The one mail in the pickup folder whose subject is this one.
        /// </summary>
        public static string Mail(string subject)
        {
            return Directory.GetFiles(MailFolder, "*.eml").Select(File.ReadAllText).Single(m => m.Contains("Subject: " + subject));
        }
    }
}
