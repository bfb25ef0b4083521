/*
 * Static helpers for the business layer. They read route values, keep the active setup record and
 * signed-in user in session, decide whether the current user may open a canvas or a page, and wrap
 * xData and PasswordService calls that save, update, look up, remove or (de)activate users on the
 * central connection. Small formatters and an HTML carousel builder are also included. Most
 * methods read HttpContext.Current and its Session, so they expect a request; ReturnSetup and
 * ReturnUser also allow a null context. The larger methods log exceptions through
 * exception.HandleException and return false or an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Reflection;
using System.Data;
using System.Xml.Serialization;
using framework_library;
using Framework.Business.Frontend;


namespace framework_business
{
    public class handler
    {

        /// <summary>
        /// Configuration key passed as the connection argument to xData in every central user
        /// method below.
        /// </summary>
        public const string CentralConnectionKey = "connLive";

        public handler()
        {
        }
        /// <summary>
        /// Returns the route value for key as a string. A missing key or a value that renders as
        /// empty gives an empty string.
        /// </summary>
        public static string GetRoutedData(string key)
        {
            string ret = string.Empty;

            try
            {
                if (HttpContext.Current.Request.RequestContext.RouteData.Values[key] != null && HttpContext.Current.Request.RequestContext.RouteData.Values[key].ToString() != string.Empty)
                {
                    ret = HttpContext.Current.Request.RequestContext.RouteData.Values[key].ToString();
                                             
                }
            }
            catch (Exception err)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, err, HttpContext.Current.Session["user"]);
            }

            return ret;

        }

        /// <summary>
        /// The two setup-code overrides are checked first, so those users get in even when the
        /// canvas is restricted. With no user in session, _user stays a fresh oUser and its default
        /// fields decide. For restricted canvases, a custom user passes only if its recId appears
        /// in the comma-separated customUsers list; for example, "12,40" admits recId 40. Any other
        /// user passes if its type number appears in userTypes; for example, "2,4" admits
        /// AdminUser. An empty userTypes list admits every non-custom user, while an empty
        /// customUsers list admits no custom user. Entries are compared untrimmed, so the lists
        /// must not contain spaces.
        /// </summary>
        public static bool validateCanvas(oCanvas _canvas)
        {
            bool ret = false;

            oUser _user = new oUser();
            try
            {
                if (utils.verifySession("user"))
                    _user = (oUser)HttpContext.Current.Session["user"];

                // GetHashCode on an int-based enum returns its numeric value, so AdminUser
                // compares as 4. ReturnSetup is called up to three times here, but after the first
                // call it is served from session.
                if ((ReturnSetup().code == "STUD-1" || ReturnSetup().code == "DISA-1") && _user.userType == pNums.UserType.AdminUser.GetHashCode() && _user.customerCode == "EVOL-1")
                {
                    ret = true;
                }
                else if (ReturnSetup().code == "STUD-1" && _user.userType == (int)pNums.UserType.CustomUser && _user.mimicUserType == 4)
                {
                    ret = true;
                }
                else if (_canvas.isRestricted)
                {
                    if (_user.userType == pNums.UserType.CustomUser.GetHashCode())
                    {
                        if (_canvas.customUsers != string.Empty)
                        {
                            string[] custom = _canvas.customUsers.Split(char.Parse(","));
                            foreach (string u in custom)
                            {
                                if (_user.recId.ToString() == u)
                                {
                                    ret = true; break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_canvas.userTypes != string.Empty)
                        {
                            string[] types = _canvas.userTypes.Split(char.Parse(","));
                            foreach (string t in types)
                            {
                                if (_user.userType.ToString() == t && _user.userType != pNums.UserType.CustomUser.GetHashCode())
                                {
                                    ret = true; break;
                                }
                            }
                        }
                        else
                            ret = true;
                    }
                }
                else
                    ret = true;

            }
            catch (Exception err)
            {
                exception.HandleException("navigation:", MethodBase.GetCurrentMethod().Name, err, HttpContext.Current.Session["user"]);
            }
            return ret;
        }
        
        /// <summary>
        /// Loads the first oSetup with isActive = 1. During a request it is cached in session under
        /// "osetup" until refresh is true. Without a context, for example on a background thread,
        /// it queries on every call and caches nothing. If there is no active record, indexing [0]
        /// on the empty list throws.
        /// </summary>
        public static oSetup ReturnSetup(bool refresh = false)
        {
            oSetup setup = new oSetup();
            if (HttpContext.Current == null)//when null reference exception happens for scheduling when context is null, because of threading
            {
                return (oSetup)xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive","1")[0];
            }
            else
            {
                if (refresh || HttpContext.Current.Session["osetup"] == null)
                    HttpContext.Current.Session["osetup"] = (oSetup)xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive", "1")[0];

                setup = (oSetup)HttpContext.Current.Session["osetup"];
                return setup;
            }
        }
        
        /// <summary>
        /// Never returns null: if nothing is in session, the caller gets a new empty oUser. The ?.
        /// operator only tolerates a missing context; a context without a session still throws.
        /// </summary>
        public static oUser ReturnUser()
        {
            oUser user = new oUser();

            if(HttpContext.Current?.Session["user"] != null)
                  user = (oUser)HttpContext.Current.Session["user"];

            return user;
        }

        public static string ReturnConfigAppSetting(string key)
        {
            return ConfigResolver.GetAppSetting(key);
        }

        // services auth helpers
        public static System.Collections.ArrayList FindLoginUsers(string email, string plainPassword)
        {
            // Any failure in ReturnSetup is swallowed here, so login validation still runs, with a
            // null tenant code.
            string tenantCode = null;
            try { var setup = ReturnSetup(); if (setup != null && !string.IsNullOrEmpty(setup.code)) tenantCode = setup.code; } catch { }
            return PasswordService.ValidateLogin(email, plainPassword, tenantCode);
        }

        public static bool ConfirmRegistrationUser(int userId)
        {
            return PasswordService.ConfirmRegistrationUser(userId);
        }
        
        public static int SaveCentralUser(oUser user)
        {
            return xData.SaveTyped("recId", typeof(oUser), user, "pal_", false, CentralConnectionKey);
        }

        /// <summary>
        /// A null user or a recId of zero or less returns false without touching storage.
        /// </summary>
        public static bool UpdateCentralUser(oUser user)
        {
            if (user == null || user.recId <= 0) return false;
            return xData.UpdateTyped("recId", user.recId.ToString(), typeof(oUser), user, "pal_", false, CentralConnectionKey);
        }

        public static bool CentralUserExists(string email, string customerCode)
        {
            // The two values are joined with a comma to line up with the field list
            // "email,customerCode". An email containing a comma would therefore shift the pairing.
            return xData.VerifyExists("recId", typeof(oUser), "email,customerCode", email + "," + customerCode, "", "pal_", false, CentralConnectionKey);
        }

        public static void RollbackCentralUser(int userId)
        {
            // Ignores non-positive ids. Otherwise it removes the password record first and then
            // the user row.
            if (userId <= 0) return;
            PasswordService.DeletePassword(userId);
            xData.DeleteTyped("recId", userId.ToString(), typeof(oUser), "pal_", false, CentralConnectionKey);
        }

        // Soft-deactivates a central user.
        public static bool DeactivateCentralUser(int userId)
        {
            if (userId <= 0) return false;
            // The user is loaded only to confirm the id exists. A missing user returns false and
            // leaves its state unchanged.
            var user = PasswordService.LoadUserById(userId);
            if (user == null) return false;
            return PasswordService.SetUserDeactivated(userId, true);
        }

        // Inverse of DeactivateCentralUser.
        public static bool ReactivateCentralUser(int userId)
        {
            if (userId <= 0) return false;
            var user = PasswordService.LoadUserById(userId);
            if (user == null) return false;
            return PasswordService.SetUserDeactivated(userId, false);
        }

        /// <summary>
        /// Admin users with a positive recId are granted access when a module whose path equals
        /// pagePath without "~/" has its recId in the user's comma-separated, trimmed modules list.
        /// For example, "~/admin/users.aspx" is looked up as "admin/users.aspx". A user with recId
        /// -1 is granted everything, and everyone else gets false. The break leaves only the inner
        /// loop, but once ret is true nothing resets it.
        /// </summary>
        public static bool ValidatePermission(string pagePath)
        {
            bool ret = false;

            try
            {
                if (HttpContext.Current.Session["user"] != null)
                {
                    oUser user = (oUser)HttpContext.Current.Session["user"];

                    if (user.recId > 0 && user.userType == pNums.UserType.AdminUser.GetHashCode())
                    {
                        string[] modules = user.modules.Split(char.Parse(","));
                        foreach (oModule Module in xData.GetTypedByCriteriaSpecific("recId", typeof(oModule), "path", pagePath.Replace("~/", "")))
                        {
                            foreach (string s in modules)
                            {
                                if (s.Trim() == Module.recId.ToString())
                                {
                                    ret = true; break;
                                }
                            }
                        }
                    }
                    else if (user.recId == -1)
                        ret = true;
                }
            }
            catch (Exception err)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, err, HttpContext.Current.Session["user"]);
            }

            return ret;

        }

        public static string FormatCurrency(string value)
        {
            return utils.returnFormattedDecimal(value,false);
        }
        public static string GetSubstring(string str, int length)
        {
           // For example, "Hello world" with length 5 gives "Hello ...". A null str throws.
           return str.Length > length ? str.Substring(0, length) + " ..." : str;
        }

        //converts a string representation of a bool to the human-readable Yes / No
        public static string GetBoolString(string str)
        {
            string ret = "No";
            if (str != null)
            {
                // The match is exact and case-sensitive, so "true", "yes" and null all give "No".
                if (str == "1" || str == "True")
                {
                    ret = "Yes";
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds the carousel markup for one banner type. The folder name comes from the first
        /// matching oBannerType. Active banners for that type are read in sequence order, and only
        /// those whose date range covers today, inclusive, are shown. Images are served from
        /// /upload/banner/{bannerPath}/{fileName}; for example, type "home" and file "a.jpg" give
        /// /upload/banner/home/a.jpg. No active banners gives an empty string. If there are banners
        /// but none is in date range, an empty carousel-inner div is still emitted.
        /// </summary>
        public static string ReturnBannerCarousel(int bannerTypeId, string divId, bool includeCaptions, bool IncludeIndicators, bool IncludeControls)
        {
            string ret = string.Empty;
            StringBuilder sb = new StringBuilder();
            int slideCounter = 0;
            string bannerPath = string.Empty;
            try
            {
                foreach (oBannerType bType in xData.GetTypedByCriteriaSpecific("recId", typeof(oBannerType), "recId", bannerTypeId.ToString()))
                {
                    bannerPath = bType.bannerType;
                    break;
                }

                ArrayList _listing = xData.GetTypedByCriteriaSpecific("recId", typeof(oBanner), "isActive,bannerTypeId", "1," + bannerTypeId, "sequence");
                if (_listing.Count > 0)
                {
                    sb.Clear();
                    if (IncludeIndicators)
                    {
                        sb.Append("<ol class=\"carousel-indicators\">");
                        foreach (oBanner obj in _listing)
                        {
                            // Only the date parts are compared, so a banner whose endDate is today
                            // stays visible all day. The slide loop below applies the same test,
                            // which keeps indicator numbers aligned with slides.
                            if (obj.startDate.Date <= DateTime.Now.Date && obj.endDate.Date >= DateTime.Now.Date)
                            {
                                if (slideCounter == 0)
                                {
                                    sb.Append("<li data-target=\"#" + divId + "\" data-slide-to=\"0\" class=\"active\"></li>");
                                }
                                else
                                {
                                    sb.Append("<li data-target=\"#" + divId + "\" data-slide-to=\"" + slideCounter + "\"></li>");
                                }
                                slideCounter++;
                            }
                        }
                        sb.Append("</ol>");
                    }

                    // Reset so the first banner shown as a slide gets the active class, matching
                    // indicator 0.
                    slideCounter = 0;
                    sb.Append("<div class=\"carousel-inner\"  role=\"listbox\">");
                    foreach (oBanner obj in _listing)
                    {
                        if (obj.startDate.Date <= DateTime.Now.Date && obj.endDate.Date >= DateTime.Now.Date)
                        {
                            if (slideCounter == 0)
                            {
                                sb.Append("<div class=\"active item\">");
                            }
                            else
                            {
                                sb.Append("<div class=\"item\">");
                            }

                            // A non-empty path wraps the image in a link to it; otherwise the
                            // image stands alone.
                            if (obj.path != string.Empty)
                                sb.Append(@"<a href=""" + obj.path + @"""><img src=""/upload/banner/" + bannerPath + @"/" + obj.fileName + @"""/></a>");
                            else
                                sb.Append(@"<img src=""/upload/banner/" + bannerPath + @"/" + obj.fileName + @"""/>");

                            // Title and caption can each be hidden separately. The caption div is
                            // still written when both are hidden.
                            if (includeCaptions)
                            {
                                sb.Append(@"<div class=""carousel-caption"">");
                                if (!obj.hideTitle)
                                    sb.Append(@"<h4>" + obj.title + @"</h4>");
                                if (!obj.hideCaption)
                                    sb.Append(@"<p>" + obj.caption + @"</p>");
                                sb.Append(@"</div>");
                            }

                            sb.Append(@"</div>");
                            slideCounter++;
                        }
                    }

                    sb.Append("</div>");

                    if (IncludeControls)
                    {
                        sb.Append(@"<a class=""left carousel-control"" href=""#" + divId + @""" role=""button"" data-slide=""prev"">");
                        sb.Append(@"<span class=""glyphicon glyphicon-chevron-left"" aria-hidden=""true""></span>");
                        sb.Append(@"<span class=""sr-only"">Previous</span>");
                        sb.Append(@"</a>");
                        sb.Append(@"<a class=""right carousel-control"" href=""#" + divId + @""" role=""button"" data-slide=""next"">");
                        sb.Append(@"<span class=""glyphicon glyphicon-chevron-right"" aria-hidden=""true""></span>");
                        sb.Append(@"<span class=""sr-only"">Next</span>");
                        sb.Append(@"</a>");
                    }

                }
                ret = sb.ToString();
            }
            catch (Exception err)
            {
                exception.HandleException("handler:", MethodBase.GetCurrentMethod().Name, err, HttpContext.Current.Session["user"]);
            }
            return ret;
        }

        public static List<List<string>> ConvertTableToStringLists(DataTable table)
        {
            // Produces one inner list per row, with cells in column order. Convert.ToString turns
            // DBNull into an empty string.
            return table.Rows.Cast<DataRow>().Select(row => table.Columns.Cast<DataColumn>().Select(col => Convert.ToString(row[col])).ToList()).ToList();
        }


    }

    /// <summary>
    /// Serializable description of an uploaded file. FileSize_MB is recomputed from
    /// FileSize_InBytes on every read and has no setter.
    /// </summary>
    [Serializable]
    public class UploadFileMetadata
    {
        public string FileVersion { get; set; }
        public long FileSize_InBytes { get; set; }
        public string FileType { get; set; }
        public string UploadUser { get; set; }

        public string FileSize_MB { get => utils.ToFileSizeDescription(FileSize_InBytes); }
    }
}
