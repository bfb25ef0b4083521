using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Text.RegularExpressions;

namespace framework_business.tests
{
    /// <summary>
    /// What the document tests share: the pal_Template rows the documents are built from, the text
    /// of a PDF (pdftotext) and the mails in the pickup folder of tests/App.config.
    /// </summary>
    public static class Documents
    {
        public static readonly string MailFolder = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).SpecifiedPickupDirectory.PickupDirectoryLocation;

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
        /// A new item of an unpublished surface with its field values ("name=value"; the fields
        /// are made on first use, ParentSurfaceItemId as a number, the others as text).
        /// </summary>
        public static int SurfaceItem(int surface, params string[] values)
        {
            int item = xData.SaveTyped("recId", typeof(oSurfaceItem), new oSurfaceItem { surfaceId = surface, isActive = true, dateCreated = DateTime.Now });
            foreach (string pair in values)
            {
                string name = pair.Substring(0, pair.IndexOf('='));
                string value = pair.Substring(name.Length + 1);
                bool number = name == "ParentSurfaceItemId";
                ArrayList found = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,surfaceFieldName", surface + "," + name);
                int field = found.Count > 0 ? ((oSurfaceField)found[0]).recId
                    : xData.SaveTyped("recId", typeof(oSurfaceField), new oSurfaceField { surfaceId = surface, surfaceFieldName = name, surfaceFieldTypeId = (int)(number ? pNums.FieldType.Number : pNums.FieldType.Text), isActive = true });
                xData.SaveTyped("recId", typeof(oSurfaceFieldData), new oSurfaceFieldData { surfaceId = surface, surfaceItemId = item, surfaceFieldID = field, surfaceFieldValueChar = number ? "" : value, surfaceFieldValueNum = number ? int.Parse(value) : 0 });
            }
            return item;
        }

        /// <summary>
        /// The PDF's text with its white space run together.
        /// </summary>
        public static string Text(string pdf)
        {
            return Regex.Replace(Layout(pdf), @"\s+", " ");
        }

        /// <summary>
        /// The PDF's text as laid out on its pages (pages end with a form feed).
        /// </summary>
        public static string Layout(string pdf)
        {
            ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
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
