using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace framework_library
{
    /// <summary>
    /// Formatting, file, serialization and mapping helpers shared by the business layer and by
    /// the code it generates for the web site.
    /// </summary>
    public static class utils
    {
        #region text and numbers

        /// <summary>
        /// Escapes a value for use inside a quoted SQL literal; the quotes are the caller's.
        /// </summary>
        public static string formatSqlString(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Two decimals with the culture's group separator; with currency the culture's symbol
        /// goes in front. Text that is no number reads as 0.
        /// </summary>
        public static string returnFormattedDecimal(string value, bool currency = false)
        {
            decimal number = 0;
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out number);
            return number.ToString(currency ? "C2" : "N2", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Keeps letters, digits and '_' only.
        /// </summary>
        public static string stripCharacters(string value)
        {
            return Regex.Replace(value ?? string.Empty, @"[^A-Za-z0-9_]", "");
        }

        /// <summary>
        /// Drops control characters and markup brackets from free text shown in documents.
        /// </summary>
        public static string stripSpecialCharacters(string value)
        {
            return Regex.Replace(value ?? string.Empty, @"[\p{C}<>]", "");
        }

        /// <summary>
        /// Pads on the right to the given length; longer text is left whole.
        /// </summary>
        public static string PadString(string text, int length)
        {
            return (text ?? string.Empty).PadRight(length);
        }

        /// <summary>
        /// "CreditNote" becomes "Credit Note".
        /// </summary>
        public static string SplitWords(string value)
        {
            return Regex.Replace(value ?? string.Empty, @"(?<=[a-z0-9])(?=[A-Z])", " ");
        }

        public static bool validateEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;
            return Regex.IsMatch(email.Trim(), @"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");
        }

        /// <summary>
        /// Random letters from a cryptographic source, safe in file names and URLs.
        /// </summary>
        public static string RandomString(int size, bool lowerCase)
        {
            const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            byte[] data = new byte[size];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(data);
            }
            StringBuilder builder = new StringBuilder(size);
            foreach (byte b in data)
                builder.Append(letters[b % letters.Length]);
            return lowerCase ? builder.ToString().ToLower() : builder.ToString();
        }

        public static string ToFileSizeDescription(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            int unit = 0;
            while (size >= 1024 && unit < units.Length - 1)
            {
                size = size / 1024;
                unit++;
            }
            return size.ToString("0.##") + " " + units[unit];
        }

        #endregion

        #region dates

        /// <summary>
        /// The date pattern of the site (app setting displayDateFormat), day/month/year by default.
        /// </summary>
        public static string displayDateFormat()
        {
            string format = ConfigResolver.GetAppSetting("displayDateFormat");
            return string.IsNullOrEmpty(format) ? "dd/MM/yyyy" : format;
        }

        public static string displayTimeFormat()
        {
            string format = ConfigResolver.GetAppSetting("displayTimeFormat");
            return string.IsNullOrEmpty(format) ? "HH:mm" : format;
        }

        public static string formatDateToString(DateTime value)
        {
            return value.ToString(displayDateFormat(), CultureInfo.InvariantCulture);
        }

        public static string formatTimeToString(DateTime value)
        {
            return value.ToString(displayTimeFormat(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Date text in the form SQL literals and documents use: yyyy/MM/dd HH:mm:ss.
        /// </summary>
        public static string fixDate(DateTime value)
        {
            return value.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text that is no date comes back unchanged.
        /// </summary>
        public static string fixDate(string value)
        {
            DateTime date = formatStringToDate(value);
            return date == DateTime.MinValue ? value : fixDate(date);
        }

        /// <summary>
        /// Reads user or import text in the display pattern first, then the usual patterns; text
        /// that is no date gives DateTime.MinValue.
        /// </summary>
        public static DateTime formatStringToDate(string value)
        {
            string[] formats = { displayDateFormat(), "yyyy/MM/dd", "yyyy-MM-dd", "dd/MM/yyyy", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "dd/MM/yyyy HH:mm:ss" };
            DateTime date;
            string text = (value ?? string.Empty).Trim();
            if (DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date;
            return DateTime.MinValue;
        }

        /// <summary>
        /// A time of day on 1900-01-01, the date SQL Server gives a time without a date. A full
        /// date and time keeps only its time.
        /// </summary>
        public static DateTime formatStringToTime(string value)
        {
            DateTime time;
            string text = (value ?? string.Empty).Trim();
            string[] formats = { "HH:mm", "H:mm", "HH:mm:ss", "h:mm tt", "hh:mm tt" };
            if (!DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                time = formatStringToDate(text);
                if (time == DateTime.MinValue)
                    return new DateTime(1900, 1, 1);
            }
            return new DateTime(1900, 1, 1).Add(time.TimeOfDay);
        }

        #endregion

        #region files

        public static void validateFolder(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Writes (overwrites) a text file.
        /// </summary>
        public static bool ConvertStringtoHTMLFile(string content, string filePath)
        {
            File.WriteAllText(filePath, content, new UTF8Encoding(false));
            return true;
        }

        public static string ConvertHTMLFiletoString(string filePath)
        {
            return File.ReadAllText(filePath);
        }

        /// <summary>
        /// Renders HTML to a PDF with wkhtmltopdf (app setting wkhtmltopdf, else on the PATH).
        /// The header and footer are placed around the body; pageHeaderHtml is repeated at the top of
        /// every page. Returns whether the PDF was written.
        /// </summary>
        public static bool ConvertHTMLToPDFFile(string html, string outputFile, bool overwrite, string headerHtml = "", string footerHtml = "", bool portrait = true, string title = "", string pageHeaderHtml = "")
        {
            string workFolder = Path.Combine(Path.GetTempPath(), "pdf_" + Guid.NewGuid().ToString("N"));
            try
            {
                if (File.Exists(outputFile))
                {
                    if (!overwrite)
                        return false;
                    File.Delete(outputFile);
                }
                Directory.CreateDirectory(workFolder);
                string bodyFile = Path.Combine(workFolder, "body.html");
                File.WriteAllText(bodyFile, "<html><head><meta charset=\"utf-8\"/><title>" + title + "</title></head><body>" + headerHtml + html + footerHtml + "</body></html>", Encoding.UTF8);

                StringBuilder arguments = new StringBuilder("--quiet --encoding utf-8 --load-error-handling ignore --load-media-error-handling ignore");
                arguments.Append(portrait ? " --orientation Portrait" : " --orientation Landscape");
                if (!string.IsNullOrEmpty(pageHeaderHtml))
                {
                    string pageHeaderFile = Path.Combine(workFolder, "header.html");
                    File.WriteAllText(pageHeaderFile, "<!DOCTYPE html><html><head><meta charset=\"utf-8\"/></head>" + pageHeaderHtml + "</html>", Encoding.UTF8);
                    arguments.Append(" --header-html \"" + pageHeaderFile + "\" --margin-top 25mm");
                }
                arguments.Append(" \"" + bodyFile + "\" \"" + outputFile + "\"");

                string converter = ConfigResolver.GetAppSetting("wkhtmltopdf");
                ProcessStartInfo start = new ProcessStartInfo(string.IsNullOrEmpty(converter) ? "wkhtmltopdf" : converter, arguments.ToString());
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                start.RedirectStandardError = true;
                start.EnvironmentVariables["QT_QPA_PLATFORM"] = "offscreen";
                using (Process process = Process.Start(start))
                {
                    string errors = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (!File.Exists(outputFile))
                        throw new Exception("wkhtmltopdf wrote no PDF: " + errors);
                }
                return true;
            }
            catch (Exception ex)
            {
                exception.HandleException("utils:", "ConvertHTMLToPDFFile " + outputFile, ex, null, true);
                return false;
            }
            finally
            {
                if (Directory.Exists(workFolder))
                    Directory.Delete(workFolder, true);
            }
        }

        /// <summary>
        /// Saves the image at most maxWidth pixels wide into destFolder, keeping its proportions; a
        /// narrower image is copied as it is. With deleteSource the source file is removed.
        /// </summary>
        public static void ResizeImageMaxWidth(string sourceFile, string destFolder, string fileName, bool keepAspectRatio, bool deleteSource, int maxWidth)
        {
            validateFolder(destFolder);
            string destination = Path.Combine(destFolder, fileName);
            using (Image image = Image.FromFile(sourceFile))
            {
                if (image.Width <= maxWidth)
                    image.Save(destination, image.RawFormat);
                else
                {
                    int height = keepAspectRatio ? (int)Math.Round((double)image.Height * maxWidth / image.Width) : image.Height;
                    using (Bitmap resized = new Bitmap(image, new Size(maxWidth, height)))
                    {
                        resized.Save(destination, image.RawFormat);
                    }
                }
            }
            if (deleteSource)
                File.Delete(sourceFile);
        }

        #endregion

        #region objects

        public static byte[] ObjectToByteArray(object obj)
        {
            if (obj == null)
                return null;
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        public static object ByteArrayToObject(byte[] data)
        {
            if (data == null)
                return null;
            using (MemoryStream stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// A deep copy of a [Serializable] object.
        /// </summary>
        public static object CloneObject(object source)
        {
            return ByteArrayToObject(ObjectToByteArray(source));
        }

        /// <summary>
        /// One object of the type per row. Columns match public properties by name, ignoring case;
        /// other columns are ignored and DBNull leaves the property at its default.
        /// </summary>
        public static ArrayList ConvertDataTableToList(DataTable table, Type type)
        {
            ArrayList list = new ArrayList();
            Dictionary<DataColumn, PropertyInfo> columns = new Dictionary<DataColumn, PropertyInfo>();
            foreach (DataColumn column in table.Columns)
            {
                PropertyInfo property = type.GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite)
                    columns.Add(column, property);
            }
            foreach (DataRow row in table.Rows)
            {
                object item = Activator.CreateInstance(type);
                foreach (KeyValuePair<DataColumn, PropertyInfo> column in columns)
                {
                    object value = row[column.Key];
                    if (value != DBNull.Value)
                        column.Value.SetValue(item, ConvertValue(value, column.Value.PropertyType), null);
                }
                list.Add(item);
            }
            return list;
        }

        private static object ConvertValue(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target == typeof(string))
                return value is DateTime ? fixDate((DateTime)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ToInt32(value));
            if (target == typeof(Guid))
                return new Guid(value.ToString());
            if (target == typeof(bool) && value is string)
                return value.ToString() == "1" || value.ToString().Equals("true", StringComparison.OrdinalIgnoreCase);
            if (target == typeof(DateTime) && value is TimeSpan)
                return new DateTime(1900, 1, 1).Add((TimeSpan)value);
            if (target == typeof(TimeSpan) && value is DateTime)
                return ((DateTime)value).TimeOfDay;
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Field codes {TypeName.property} of every public property of the object. With
        /// formatValues dates are shown in the display pattern and decimals with two places.
        /// </summary>
        public static Dictionary<string, string> BuildFieldCodeList(object obj, bool formatValues = false)
        {
            Dictionary<string, string> codes = new Dictionary<string, string>();
            if (obj == null)
                return codes;
            Type type = obj.GetType();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                object value = property.GetValue(obj, null);
                string text;
                if (value == null)
                    text = string.Empty;
                else if (formatValues && value is DateTime)
                    text = ((DateTime)value).Year <= 1900 ? string.Empty : formatDateToString((DateTime)value);
                else if (formatValues && value is decimal)
                    text = ((decimal)value).ToString("N2", CultureInfo.CurrentCulture);
                else
                    text = Convert.ToString(value, CultureInfo.CurrentCulture);
                codes["{" + type.Name + "." + property.Name + "}"] = text;
            }
            return codes;
        }

        /// <summary>
        /// Replaces every field code of the list in the HTML; unknown codes stay as they are.
        /// </summary>
        public static void MergeHTMData(ref string html, Dictionary<string, string> codes)
        {
            if (html == null)
                return;
            foreach (KeyValuePair<string, string> code in codes)
                html = html.Replace(code.Key, code.Value);
        }

        #endregion

        #region session

        public static bool verifySession(string key)
        {
            return HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session[key] != null;
        }

        #endregion
    }
}
