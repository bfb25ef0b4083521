/*
 * Turns a surface record into a published app in four steps. First it fetches the surface's active
 * field records. CreateTableFromSurface then uses them to create or extend a SQL table named publ_
 * plus the surface name. Next it clones the grid, form and view user-control templates from
 * ~/controls/surface into per-surface copies under ~/controls/surface_custom. Finally
 * ImportPublishedSurfaceDataToTable receives the same field list. CreateTableFromSurface builds
 * one T-SQL batch, using IsSafeSqlName to screen the names pasted into it. Both methods need a
 * live HttpContext for MapPath and the Session user, and both catch exceptions, report them
 * through exception.HandleException and return false.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Collections;
using framework_library;
using framework_business;
using System.IO;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Reflection;

namespace framework_business
{
    /// <summary>
    /// Surface Handler.
    /// </summary>
    public partial class surfaceHandler
    {
        #region Public Methods

        /// <summary>
        /// Publish App
        /// </summary>
        /// <param name="_surface"></param>
        /// <param name="recreateCode"></param>
        /// <returns></returns>
        public static bool PublishSurfaceApp(oSurface _surface, bool recreateCode = false)
        {
            // Becomes true only when control reaches the end of the try block, so it reflects that
            // no exception was thrown, not the boolean results of the helper calls made along the
            // way.
            bool _return = false;

            try
            {
                // Loads the surface's field definitions as oSurfaceField objects. The criteria
                // names and values are matched by position in two comma-separated lists, so a
                // surface with recId 7 asks for surfaceId=7 and isActive=1. The one list then
                // drives the table columns, the generated form and view code, and the data import,
                // so all of them see the same active fields.
                ArrayList _surfaceFields = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceField), "surfaceId,isActive", _surface.recId + ",1", "sequence");

                bool _isCodeFileExist = false;

                // The physical paths serve the folder checks, while the ~/ virtual forms below are
                // joined with file names and mapped again at each write, move and existence check.
                string _surface_custom_path = HttpContext.Current.Server.MapPath("~/controls/surface_custom/");
                string _surface_custom_path_backup = HttpContext.Current.Server.MapPath("~/controls/surface_custom_backup/");
                string _webcustompath = "~/controls/surface_custom/";
                string _webcustompath_backup = "~/controls/surface_custom_backup/";

                // Both output folders go through utils.validateFolder before any file in them is
                // written or any code file is moved into the backup folder.
                utils.validateFolder(_surface_custom_path);
                utils.validateFolder(_surface_custom_path_backup);

                // Markup templates are per-surface files named after the surface, e.g. a surface
                // named Orders reads ~/controls/surface/Orders_grid.ascx. The three code-behind
                // templates have fixed names and are shared by every surface.
                string _controlgrid = HttpContext.Current.Server.MapPath("~/controls/surface/" + _surface.name + "_grid.ascx");
                string _controlgridcs = HttpContext.Current.Server.MapPath("~/controls/surface/surface_grid.ascx.cs");

                string _controlform = HttpContext.Current.Server.MapPath("~/controls/surface/" + _surface.name + "_form.ascx");
                string _controlformcs = HttpContext.Current.Server.MapPath("~/controls/surface/surface_form.ascx.cs");

                string _controlview = HttpContext.Current.Server.MapPath("~/controls/surface/" + _surface.name + "_view.ascx");
                string _controlviewcs = HttpContext.Current.Server.MapPath("~/controls/surface/surface_view.ascx.cs");

                // Only the grid code-behind template is checked. Its presence alone decides
                // whether all three controls are published with generated code-behind files or as
                // markup-only copies.
                _isCodeFileExist = File.Exists(_controlgridcs);
                // All three markup templates are read before the table step and before the branch
                // below, so both branches start from the same text.
                string _controlcontentgrid = utils.ConvertHTMLFiletoString(_controlgrid);
                string _controlcontentform = utils.ConvertHTMLFiletoString(_controlform);
                string _controlcontentview = utils.ConvertHTMLFiletoString(_controlview);

                // The table step runs before any file is written. If it throws, this method's
                // catch handles it and no control files are produced. If it returns false, for
                // example when the surface name fails IsSafeSqlName, publishing carries on to the
                // files and the import.
                CreateTableFromSurface(_surface, _surfaceFields);

                #region Create Aspx Controls
                //1. asp controls
                if (_isCodeFileExist)
                {
                    // CreateObjectFromSurface is called only in this code-behind branch; the
                    // markup-only branch below skips it.
                    CreateObjectFromSurface(_surface);

                    //grid
                    _controlcontentgrid = _controlcontentgrid.Replace("controls_surface_surface_grid", "controls_surface_custom_" + _surface.name + "_grid");
                    // The line above renamed the class token. This second replacement repoints the
                    // markup's code file from the shared surface_grid.ascx.cs to the per-surface
                    // one, e.g. Orders_grid.ascx.cs, which is written further down in the same
                    // custom folder.
                    _controlcontentgrid = _controlcontentgrid.Replace("surface_grid.ascx.cs", _surface.name + "_grid.ascx.cs");
                    // The .ascx markup is overwritten on every publish whatever recreateCode says;
                    // only the .ascx.cs files below are kept when they already exist.
                    utils.ConvertStringtoHTMLFile(_controlcontentgrid, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_grid.ascx"));


                    //form
                    _controlcontentform = _controlcontentform.Replace("controls_surface_surface_form", "controls_surface_custom_" + _surface.name + "_form");
                    // The form markup gets the same two renames as the grid, with _form in place
                    // of _grid, so it points at Orders_form.ascx.cs for a surface named Orders.
                    _controlcontentform = _controlcontentform.Replace("surface_form.ascx.cs", _surface.name + "_form.ascx.cs");
                    utils.ConvertStringtoHTMLFile(_controlcontentform, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_form.ascx"));

                    //view
                    _controlcontentview = _controlcontentview.Replace("controls_surface_surface_view", "controls_surface_custom_" + _surface.name + "_view");
                    _controlcontentview = _controlcontentview.Replace("surface_view.ascx.cs", _surface.name + "_view.ascx.cs");
                    utils.ConvertStringtoHTMLFile(_controlcontentview, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_view.ascx"));
                    //2. custom cs
                    //custom
                    string _controlcontentgridcs = utils.ConvertHTMLFiletoString(_controlgridcs);
                    // The class name written into the code-behind text is the same
                    // controls_surface_custom_ plus name plus _grid string written into the markup
                    // above, so the control and its code file refer to one class.
                    _controlcontentgridcs = _controlcontentgridcs.Replace("controls_surface_surface_grid", "controls_surface_custom_" + _surface.name + "_grid");

                    string _controlcontentformcs = utils.ConvertHTMLFiletoString(_controlformcs);
                    _controlcontentformcs = _controlcontentformcs.Replace("controls_surface_surface_form", "controls_surface_custom_" + _surface.name + "_form");

                    string _controlcontentviewcs = utils.ConvertHTMLFiletoString(_controlviewcs);
                    _controlcontentviewcs = _controlcontentviewcs.Replace("controls_surface_surface_view", "controls_surface_custom_" + _surface.name + "_view");

                    //form controls
                    string _populateformcustomvalues = string.Empty;
                    // The last argument is false here for the form and true below for the view.
                    // The generated code replaces the marker //-- {PopulateFormCustomValues} --//
                    // in the form code-behind text. If the template lacks the marker, Replace
                    // leaves the text unchanged and the generated code is not inserted anywhere.
                    BuildPopulateFormCode(ref _populateformcustomvalues, _surface, _surfaceFields, false);
                    _controlcontentformcs = _controlcontentformcs.Replace("//-- {PopulateFormCustomValues} --//", _populateformcustomvalues);

                    //view controls
                    string _populateviewustomvalues = string.Empty;
                    // The view text gets its population code at its own marker, //--
                    // {PopulateViewCustomValues} --//, built from the same field list with the
                    // flag set to true.
                    BuildPopulateFormCode(ref _populateviewustomvalues, _surface, _surfaceFields, true);
                    _controlcontentviewcs = _controlcontentviewcs.Replace("//-- {PopulateViewCustomValues} --//", _populateviewustomvalues);

                    //save form
                    string _saveformcustomvalues = string.Empty;
                    // Save code goes into the same form code-behind text as the population code,
                    // at a separate marker. Both insertions therefore accumulate in
                    // _controlcontentformcs before it is written.
                    BuildSaveFormCode(ref _saveformcustomvalues, _surface, _surfaceFields);
                    _controlcontentformcs = _controlcontentformcs.Replace("//-- {SaveFormCustomValues} --//", _saveformcustomvalues);

                    // An existing per-surface code file is left untouched unless recreateCode is
                    // true, so changes made to a published code file survive a re-publish. In that
                    // case the freshly generated text, including the inserted code, is not
                    // written.
                    if (!File.Exists(HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_grid.ascx.cs")))
                    {
                        utils.ConvertStringtoHTMLFile(_controlcontentgridcs, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_grid.ascx.cs"));
                    }
                    else if (recreateCode)
                    {
                        // With recreateCode, the current file is first moved to the backup folder.
                        // Its new name is the surface name, _grid, a yyyy-MM-dd-HH-mm stamp of the
                        // local time and the ending .ascx.cs.exclude. Only then is the new text
                        // written to the freed path, so the old code is kept as a copy instead of
                        // being overwritten.
                        File.Move(HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_grid.ascx.cs"), HttpContext.Current.Server.MapPath(_webcustompath_backup + _surface.name + "_grid" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm") + ".ascx.cs.exclude"));
                        utils.ConvertStringtoHTMLFile(_controlcontentgridcs, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_grid.ascx.cs"));
                    }

                    // The form code-behind follows the same keep-or-back-up rule as the grid and
                    // carries both the population and the save code inserted above.
                    if (!File.Exists(HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_form.ascx.cs")))
                    {
                        utils.ConvertStringtoHTMLFile(_controlcontentformcs, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_form.ascx.cs"));
                    }else if (recreateCode)
                    {
                        File.Move(HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_form.ascx.cs"), HttpContext.Current.Server.MapPath(_webcustompath_backup + _surface.name + "_form" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm") + ".ascx.cs.exclude"));
                        utils.ConvertStringtoHTMLFile(_controlcontentformcs, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_form.ascx.cs"));
                    }

                    // The view code-behind follows the same rule and carries the population code
                    // built with the view flag set.
                    if (!File.Exists(HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_view.ascx.cs")))
                    {
                        utils.ConvertStringtoHTMLFile(_controlcontentviewcs, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_view.ascx.cs"));
                    }
                    else if (recreateCode)
                    {
                        File.Move(HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_view.ascx.cs"), HttpContext.Current.Server.MapPath(_webcustompath_backup + _surface.name + "_view" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm") + ".ascx.cs.exclude"));
                        utils.ConvertStringtoHTMLFile(_controlcontentviewcs, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_view.ascx.cs"));
                    }
                }
                else
                {
                    //grid
                    _controlcontentgrid = _controlcontentgrid.Replace("controls_surface_surface_grid, controls.surface", "controls_surface_custom_" + _surface.name + "_grid, controls.surface_custom");
                    // This branch replaces the combined text "controls_surface_surface_grid,
                    // controls.surface" as a whole. For a surface named Orders it becomes
                    // "controls_surface_custom_Orders_grid, controls.surface_custom", and the same
                    // applies to form and view. No code-behind files are written here.
                    utils.ConvertStringtoHTMLFile(_controlcontentgrid, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_grid.ascx"));


                    //form
                    _controlcontentform = _controlcontentform.Replace("controls_surface_surface_form, controls.surface", "controls_surface_custom_" + _surface.name + "_form, controls.surface_custom");
                    utils.ConvertStringtoHTMLFile(_controlcontentform, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_form.ascx"));

                    //view
                    _controlcontentview = _controlcontentview.Replace("controls_surface_surface_view, controls.surface", "controls_surface_custom_" + _surface.name + "_view, controls.surface_custom");
                    utils.ConvertStringtoHTMLFile(_controlcontentview, HttpContext.Current.Server.MapPath(_webcustompath + _surface.name + "_view.ascx"));
                }


                #endregion

                // The import runs last, after the table has been created or extended. It gets the
                // same active-field list that shaped the columns.
                ImportPublishedSurfaceDataToTable(_surface, _surfaceFields);

                _return = true;
            }
            catch (Exception Exc)
            {
                // An exception from any step lands here with the current Session user and leaves
                // _return false. Table changes, markup files and backups made before the failure
                // stay as they are.
                exception.HandleException("surfaceHandler:", MethodBase.GetCurrentMethod().Name, Exc, HttpContext.Current.Session["user"]);
            }

            return _return;
        }

        /// <summary>
        /// Accepts only non-empty names made of ASCII letters, digits and underscores, with the
        /// anchors applying the pattern to the whole string. For example, Order_Lines passes while
        /// Order Lines or Order-Lines fails. The names are pasted straight into the generated SQL,
        /// inside brackets, inside N'' literals and bare after ALTER TABLE, and this is the check
        /// they pass first.
        /// </summary>
        private static bool IsSafeSqlName(string name)
        {
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, "^[A-Za-z0-9_]+$");
        }

        /// <summary>
        /// Builds one T-SQL script and runs it through xData.RunCustomQuery, whose result becomes
        /// the return value. The script either creates publ_&lt;name&gt; with every qualifying
        /// field as a column or, when the table exists, adds only the columns it lacks. Both loops
        /// apply the same filter and type mapping, so a change to one mapping has to be mirrored in
        /// the other, or new and existing tables end up with different column types.
        /// </summary>
        private static bool CreateTableFromSurface(oSurface _surface, ArrayList surfaceFields)
        {
            bool _return = false;

            try
            {
                // The surface name is checked before any SQL is built, so a name failing
                // IsSafeSqlName returns false without touching the database.
                if (!IsSafeSqlName(_surface.name))
                {
                    return false;
                }

                StringBuilder _sb = new StringBuilder();
                // The script is a single IF ... ELSE: the first branch creates the table and the
                // second only adds missing columns. For a surface named Orders, the test looks for
                // TABLE_NAME 'publ_Orders'.
                _sb.AppendLine("IF (NOT EXISTS  (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'publ_" + _surface.name + "')) ");
                _sb.AppendLine("BEGIN ");
                _sb.AppendLine("CREATE TABLE [dbo].[publ_" + _surface.name + "]( ");
                // The fixed columns come first. Every field line below ends with a comma, which
                // stays valid because the recId column and the primary key clause always follow.
                _sb.AppendLine("[itemID] [int] NOT NULL, [isActive] [bit] NULL, [surfaceId] [int] NOT NULL,  ");
                foreach (oSurfaceField sf in surfaceFields)
                {
                    // Fields whose names start with an underscore, or fail IsSafeSqlName, get no
                    // column and raise no error, so the table can have fewer columns than the
                    // field list.
                    if (!sf.surfaceFieldName.StartsWith("_") && IsSafeSqlName(sf.surfaceFieldName))
                    {
                        // A length of zero or less maps to varchar(max), and a positive length is
                        // used as is, e.g. 50 gives varchar(50). Only the varchar mappings use it;
                        // int, decimal, datetime, bit and text columns ignore it.
                        string length = "max";
                        if (sf.length > 0)
                        {
                            length = sf.length.ToString();
                        }
                        // The stored type id is converted with Enum.ToObject, which does not
                        // reject undefined values. An id that matches no case falls out of the
                        // switch and adds no column, since there is no default branch.
                        pNums.FieldType _type = (pNums.FieldType)(System.Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId));
                        switch (_type)
                        {
                            case pNums.FieldType.Label:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Text:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Number:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [int] NULL, ");
                                break;
                            case pNums.FieldType.Decimal:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [decimal](18,2) NULL, ");
                                break;
                            // Picklist storage depends on the source. A custom source, or a
                            // relationalObject that is neither empty nor "0", gives a varchar
                            // column. Otherwise the value is kept as int, e.g. isCustomSource
                            // false with relationalObject "0" gives an int column.
                            case pNums.FieldType.Picklist:
                                if (sf.isCustomSource)
                                {
                                    _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject != "0")
                                {
                                    _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                }
                                else
                                {
                                    _sb.AppendLine("[" + sf.surfaceFieldName + "] [int] NULL, ");
                                }
                                break;
                            case pNums.FieldType.MultiPicklist:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Date:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [datetime] NULL, ");
                                break;
                            case pNums.FieldType.Time:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [datetime] NULL, ");
                                break;
                            case pNums.FieldType.Checkbox:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [bit] NULL, ");
                                break;
                            // Radio button lists use the same three-way rule as Picklist.
                            case pNums.FieldType.RadioButtonList:
                                if (sf.isCustomSource)
                                {
                                    _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject != "0")
                                {
                                    _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                }
                                else
                                {
                                    _sb.AppendLine("[" + sf.surfaceFieldName + "] [int] NULL, ");
                                }
                                break;
                            // Caption is stored as the text type rather than varchar, and
                            // FormulaField shares Decimal's decimal(18,2), which allows 16 digits
                            // before the point and 2 after.
                            case pNums.FieldType.Caption:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [text] NULL, ");
                                break;
                            case pNums.FieldType.FormulaField:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [decimal](18,2) NULL, ");
                                break;
                            case pNums.FieldType.Address:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.CheckboxList:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Image:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Attachment:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Button:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Note:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Control:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Debtors:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.Sales:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                            case pNums.FieldType.BarcodeScanner:
                                _sb.AppendLine("[" + sf.surfaceFieldName + "] [varchar](" + length + ") NULL, ");
                                break;
                        }
                    }


                }
                // recId is appended after all field columns, so it is the last column of a newly
                // created table. It is the clustered primary key, with identity seed 1 and step 1.
                _sb.AppendLine("[recId] [int] IDENTITY(1,1) NOT NULL, ");
                _sb.AppendLine("PRIMARY KEY CLUSTERED ");
                _sb.AppendLine("([recId] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY] ) ON [PRIMARY] ");
                _sb.AppendLine("END");
                // When the table already exists, each field gets its own IF NOT EXISTS guard
                // against sys.columns, so the script can be run again. Columns already present
                // keep their current type and length even if the field definition changed. Columns
                // for removed or deactivated fields are not dropped.
                _sb.AppendLine("ELSE");
                _sb.AppendLine("BEGIN ");

                foreach (oSurfaceField sf in surfaceFields)
                {
                    // This is the same filter as in the create loop, so the ALTER branch adds only
                    // columns the CREATE branch would also have made.
                    if (!sf.surfaceFieldName.StartsWith("_") && IsSafeSqlName(sf.surfaceFieldName))
                    {
                        string length = "max";
                        if (sf.length > 0)
                        {
                            length = sf.length.ToString();
                        }
                        pNums.FieldType _type = (pNums.FieldType)(System.Enum.ToObject(typeof(pNums.FieldType), sf.surfaceFieldTypeId));
                        switch (_type)
                        {
                            case pNums.FieldType.Label:
                                // Object_ID(N'publ_<name>') resolves the table through the
                                // connection's default schema. The column is added as nullable, so
                                // existing rows hold NULL in it.
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Text:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Number:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] int NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Decimal:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] decimal(18,2) NULL; ");
                                _sb.AppendLine("END");
                                break;
                            // The guard and ALTER TABLE lines are emitted before the type is
                            // chosen. The same three-way rule as in the create branch then picks
                            // varchar or int for the ADD clause.
                            case pNums.FieldType.Picklist:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                if (sf.isCustomSource)
                                {
                                    _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject != "0")
                                {
                                    _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                }
                                else
                                {
                                    _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] int NULL; ");
                                }
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.MultiPicklist:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Date:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] datetime NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Time:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] datetime NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Checkbox:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] bit NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.RadioButtonList:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                if (sf.isCustomSource)
                                {
                                    _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                }
                                else if (sf.relationalObject.Length > 0 && sf.relationalObject != "0")
                                {
                                    _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                }
                                else
                                {
                                    _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] int NULL; ");
                                }
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Caption:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] text NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.FormulaField:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] decimal(18,2) NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Address:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.CheckboxList:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Image:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Attachment:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Button:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Note:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Control:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Debtors:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.Sales:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                            case pNums.FieldType.BarcodeScanner:
                                _sb.AppendLine("IF NOT EXISTS( SELECT * FROM sys.columns WHERE Name = N'" + sf.surfaceFieldName + "' AND Object_ID = Object_ID(N'publ_" + _surface.name + "'))");
                                _sb.AppendLine("BEGIN ");
                                _sb.AppendLine("ALTER TABLE publ_" + _surface.name + " ");
                                _sb.AppendLine("ADD [" + sf.surfaceFieldName + "] varchar(" + length + ") NULL; ");
                                _sb.AppendLine("END");
                                break;
                        }

                    }

                }
                // Closes the ELSE block opened before the second loop, completing the single
                // script that is sent in the one call below.
                _sb.AppendLine("END");
                // The generated script and the flag false are passed to xData.RunCustomQuery, and
                // its boolean result is what this method returns.
                _return = xData.RunCustomQuery(_sb.ToString(), false);
            }
            catch (Exception Exc)
            {
                // Exceptions from building or running the script are reported with the Session
                // user, and the method returns false.
                exception.HandleException("surfaceHandler:", MethodBase.GetCurrentMethod().Name, Exc, HttpContext.Current.Session["user"]);
            }

            return _return;
        }
        #endregion
    }
}
