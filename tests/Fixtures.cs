using System;
using System.Collections;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace framework_business.tests
{
    /// <summary>
    /// Reference rows the jobs cannot start without, made through the library itself.
    /// </summary>
    public static class Fixtures
    {
        public const string SetupCode = "TEST-1";

        /// <summary>
        /// The one active pal_Setup row (tenant TEST-1, fiscal year ending in February).
        /// </summary>
        public static oSetup Setup()
        {
            ArrayList active = xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive", "1");
            if (active.Count > 0)
                return (oSetup)active[0];
            oSetup setup = new oSetup { isActive = true, code = SetupCode, customer = "Test Practice", email = "office@test-practice.co.za", financialYearEnd = "February", vatRate = 15, vatRegistered = true, saleINVPrefix = "INV", saleQTEPrefix = "QTE", saleRCTPrefix = "RCT", saleCRNPrefix = "CRN" };
            xData.SaveTyped("recId", typeof(oSetup), setup);
            return (oSetup)xData.GetTypedByCriteriaSpecific("recId", typeof(oSetup), "isActive", "1")[0];
        }

        /// <summary>
        /// A number no other test uses, for keys that keep one test's rows apart from another's.
        /// </summary>
        public static int Unique()
        {
            return Math.Abs(Guid.NewGuid().GetHashCode() % 1000000000);
        }
    }
}
