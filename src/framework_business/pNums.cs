/*
 * Numeric codes for the business layer, held as nested enums. Most start at 1 and count up by one.
 * A few start at 0 or at large fixed values, or jump partway through, so each member's number is
 * fixed by where it sits or by its explicit value. Handler code compares stored integers, such as
 * a user's type or entries in a canvas's userTypes list, with these values, so renumbering a
 * member changes what existing data means.
 */
using System;
using System.Collections.Generic;

namespace framework_business
{
    public class pNums
    {

        /// <summary>
        /// Members count up from Content = 1 (Administrators = 2, Users = 3, and so on). Inserting
        /// or reordering a member shifts every later value.
        /// </summary>
        public enum Module { Content = 1, Administrators, Users, Products, ProductCategories, ProductBrands, Banners, Templates, Gallery, Surface, Canvas, Practices, Doctors, Tariffs, Procedures, MedicalSchemes, Notes, DebtorsReports, Task, FAQ, MedicalAdministrators, Calendar, ICD10, Enquiry, Promotions, Sales, SalesItems, CompanySetup, MedicalSymptomsManager, MedicalConditionsManager, BodyMap, MedicalHistory, MedicalSymptoms, MedicalListings, MedicalSubjectives, MedicalPatientSignIn, Campaigns, Diagnosis, ImageMap, ProcedureBooking, MedicalComplaints, PracticeExtrasManager, PracticeExtras, MedicalPatientQue, Media, MedicalTraumaManager, LoyaltyStores, LoyaltyGroups, LoyaltyMembers, Report, SurfaceItemCode, SurfaceNotes, Jobcards, SMSCredit, SurfaceGallery, ReportBuilder, SurfaceCommunication, BillingInstructions, SurfaceGalleryVideo, SurfaceEvent, SurfaceCopy, FileUploader, SurfaceSignature, SurfaceDrawing, FileExplorer, ManageContent, ManageProducts, ManageCategories, ManageBrands, ManageMedia, ManageFAQs, PageTemplate, ManagePages, Purchases };
        public enum TemplateType { Canvas = 1, Content, Campaign, OutboundResponse, InternalResponse, Debtors, Sales, Purchases, PurchaseOrder, StockPick, Postbox, Prints };

        public enum FieldType { Tab = 1, Group, Text, Number, Decimal, Picklist, Date, Checkbox, RadioButtonList, Button, Grid, Attachment, RelationalField, FormulaField, Time, HeaderGroup, Image, Content, Placeholder, Caption, Note, Debtors, Mediswitch, Composite, Address, CheckboxList, Sales, Control, Label, MultiPicklist, ChildGridFilter, Link, BarcodeScanner, DateTime };
        public enum ConditionType { HealthSpecifiedConditions = 1, PastCurrentConditions, SocialActivities };
        public enum PatientType { Adult = 1, Paediatric };
        public enum AttachmentType { Image = 1, Document, Video };
        public enum ValidationType { Email = 1, IdNumber, ContactNumber };
        public enum MediswitchOperationType { MSV = 1, Claim, Reversal }



        /// <summary>
        /// Values run from WebsiteUser = 1 to CustomUser = 5. validateCanvas and ValidatePermission
        /// test AdminUser as 4 and CustomUser as 5.
        /// </summary>
        public enum UserType { WebsiteUser = 1, PowerUser, SuperUser, AdminUser, CustomUser };
        public enum ActionType { Calculation = 1, Button, ToggleView, Custom, GenerateCode, Aggregation, Styling, FieldAggregation };
        public enum LayoutType { Stack = 1, Tile };
        /// <summary>
        /// Unlike most enums here, it starts at 0.
        /// </summary>
        public enum Theme { palette = 0, evolution = 1, hawkeye = 2, aquaman = 3 };
        public enum BannerType { Slider = 1 };
        public enum TaskCategory { Scoping = 1, ServiceDesk, Idea, Jobcard };
        public enum TaskType { ScopingNewFeature = 1, ScopingBug, ScopingEnhancement };
        public enum TaskPriority { Blocker = 1, Critical, Major, Minor, Trivial, Wishlist, Idea };
        public enum TaskStatus { ToDo = 1, InProgress, ToBeTested, ReleaseReady, Reopened, Closed, OnHold, InReview };
        public enum SurfaceGridEditType { Form = 1, Row, Batch };
        public enum DocumentType { Statement = 1, Invoice, Quote, Receipt, CreditNote };
        public enum AggregateType { sum = 1, average, count };
        public enum NoteType { General = 1, Email, Task, SurfaceItemCreated, SurfaceItemChanged, Statement, Payment, Claim, Ideas, Billing, Confidential };
        public enum NoteCategory { None = 0, Landlords = 1, Tenants = 2, LeaseManagement = 3 };
        public enum MediaType { Blog = 1, Announcement, Event, News };
        public enum PictureType { General = 1 };
        public enum SurfaceDateType { CalendarDate = 1, MonthYear, Year };
        /// <summary>
        /// There is no member with value 2.
        /// </summary>
        public enum FileExplorerType { Directory = 1, File = 3 };
        public enum InventoryAutomationType { Quote_Accepted = 1, StockPick_Picked, PurchaseOrder_Confirmed, GoodsReceiving };
        /// <summary>
        /// Numbered 1540, 1541, 1542.
        /// </summary>
        public enum PromotionStatus { Current = 1540, Expired, Draft };
        public enum SalesSatus
        {
            /// <summary>
            /// Same members and values as PurchasesSatus, so the same number means the same-named
            /// status in either enum.
            /// </summary>
            Draft = 1, AwaitingAcceptance, Accepted, Declined, Unpaid, PartiallyPaid, Paid, Overdue, Unallocated, Allocated, CapturedInXero
        };
        public enum PurchasesSatus
        {
            Draft = 1, AwaitingAcceptance, Accepted, Declined, Unpaid, PartiallyPaid, Paid, Overdue, Unallocated, Allocated, CapturedInXero
        };
        public enum PurchaseOrderStatus
        {
            /// <summary>
            /// The values run 1536 to 1539, jump to Order_Confirmed = 1549 (then 1550 and 1551),
            /// and jump again to Quote_Requested = 1562, with Quote_Submitted = 1563.
            /// </summary>
            Selecting_Products = 1536, Order_Placed, Order_Cancelled, Order_Received, Order_Confirmed = 1549, Order_Placed_Paid, Promotion_Expired, Quote_Requested = 1562, Quote_Submitted
        };


        public enum SMSCreditTransactionType { Allocated = 1, Used, Loaded };
        public enum ReportFieldType { Surface = 1, Custom };

        //Purchasing Enums
        public enum WholesalerOrder_DeliveryQuote_Option { Yes = 1556, No, No_Deliveries }
        /// <summary>
        /// Yes, No and Not_Applicable are 1559, 1560 and 1561. They directly follow the quote
        /// options above, which are 1556 to 1558.
        /// </summary>
        public enum WholesalerOrder_DeliveryAcceptance_Option { Yes = 1559, No, Not_Applicable }
        public enum ProcedureCodeType { Normal = 1, Additional };

    }
}
