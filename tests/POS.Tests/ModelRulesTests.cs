/*
 * Calls the model classes directly, without WPF or a database, and checks their results against
 * fixed expectations. The boolean permission flags are gathered by reflection once, so a new bool
 * property on UserRolePermissions is covered by the role tests without editing them. The date-list
 * test changes the thread culture and restores it in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using POS.Model;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// Rules of the model classes that run without WPF or Jet: role permissions JSON, the
    /// month/year lists of the monthly report windows, and CommonUE's date list, status filter and
    /// lenient boolean.
    /// </summary>
    public class ModelRulesTests
    {
        /// <summary>
        /// Every public bool property counts as a permission flag. The tests compare flags in this
        /// array's order.
        /// </summary>
        private static readonly PropertyInfo[] Flags = typeof(UserRolePermissions).GetProperties().Where(p => p.PropertyType == typeof(bool)).ToArray();

        [Fact]
        public void RolePermissionsStoredAsJsonComeBackFlagForFlag()
        {
            // The Administrator role the new database is made with grants everything.
            string sql = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ModelRulesTests).Assembly.Location), "metadata.sql"));
            // Takes the JSON text inside the quotes of the seeded Administrator INSERT in
            // metadata.sql, which is copied next to the test assembly.
            string seeded = Regex.Match(sql, @"INSERT INTO UserRoles .*? VALUES \('Administrator', '(\{.*?\})'").Groups[1].Value;
            var admin = new UserRolesM().ConvertJSONToObject(seeded);
            Assert.All(Flags, f => Assert.True((bool)f.GetValue(admin), f.Name));
            // As the role window stores them: here every other flag granted.
            var granted = new UserRolePermissions();
            // Sets flags 0, 2, 4 and so on. With seven flags, that makes 0, 2, 4 and 6 true and 1,
            // 3 and 5 false, so a mix-up between neighbouring flags shows.
            for (int i = 0; i < Flags.Length; i += 2) Flags[i].SetValue(granted, true);
            // Round-trips through JavaScriptSerializer, then compares all the flag values in the
            // same order.
            var back = new UserRolesM().ConvertJSONToObject(new JavaScriptSerializer().Serialize(granted));
            Assert.Equal(Flags.Select(f => f.GetValue(granted)), Flags.Select(f => f.GetValue(back)));
        }

        [Fact]
        public void OlderRoleJsonKeepsItsFlagsAndGrantsNothingElse()
        {
            // The unknown key RemovedPermission must be ignored without error. Names are sorted so
            // the declaration order of the properties does not matter.
            var p = new UserRolesM().ConvertJSONToObject("{\"ViewPermissionForPosScreen\":true,\"AddPermissionForProduct\":true,\"RemovedPermission\":true}");
            Assert.Equal(new[] { "AddPermissionForProduct", "ViewPermissionForPosScreen" }, Flags.Where(f => (bool)f.GetValue(p)).Select(f => f.Name).OrderBy(n => n));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("{not json")]
        [InlineData("{\"AddPermissionForProduct\":\"maybe\"}")]
        [InlineData("[true]")]
        public void UnreadableRoleJsonGrantsNothing(string json)
        {
            // Null, malformed JSON, a non-boolean value and an array must each still give an
            // object, never null, with every flag false.
            var p = new UserRolesM().ConvertJSONToObject(json);
            Assert.NotNull(p);
            Assert.DoesNotContain(Flags, f => (bool)f.GetValue(p));
        }

        [Fact]
        public void MonthAndYearListsMakeTheDatesTheMonthlyReportsParse()
        {
            var months = new ListsForCb().MonthsDefaultList("Select a From Month");
            var years = new ListsForCb().YearsDefaultList("Select a To Year");
            // The windows compare the shown text with the placeholder they passed in.
            Assert.Equal(new[] { "-1", "Select a From Month" }, new[] { months[0]._Value, months[0].DisplayText });
            Assert.Equal(new[] { "-1", "Select a To Year" }, new[] { years[0]._Value, years[0].DisplayText });
            // Months 1 to 12 follow the placeholder.
            Assert.Equal(Enumerable.Range(1, 12), months.Skip(1).Select(m => int.Parse(m._Value)));
            // Range(2000, 51) is the years 2000 to 2050 inclusive.
            Assert.Equal(Enumerable.Range(2000, 51), years.Skip(1).Select(y => int.Parse(y._Value)));
            // From "01/MM/yyyy" to "<days in month>/MM/yyyy", parsed as "dd/MM/yyyy".
            foreach (var y in years.Skip(1))
                foreach (var m in months.Skip(1))
                {
                    // ParseExact with "MM" should need a two-digit month, so this fails if a month
                    // value is stored as "2" instead of "02".
                    var from = DateTimeOffset.ParseExact("01/" + m._Value + "/" + y._Value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    var to = DateTimeOffset.ParseExact(DateTime.DaysInMonth(Convert.ToInt32(y._Value), Convert.ToInt32(m._Value)) + "/" + m._Value + "/" + y._Value, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    // Worked case: 01/02/2024 plus one month is 01/03/2024, and minus one day is
                    // 29/02/2024, which matches DaysInMonth(2024, 2) = 29.
                    Assert.Equal(from.AddMonths(1).AddDays(-1), to);
                }
        }

        [Theory]
        [InlineData("2024-02-01", "2024-02-29", 29, "01/02/2024", "29/02/2024")]
        [InlineData("2023-12-30", "2024-01-02", 4, "30/12/2023", "02/01/2024")]
        [InlineData("2024-03-15", "2024-03-15", 1, "15/03/2024", "15/03/2024")]
        [InlineData("2024-03-15", "2024-03-14", 0, null, null)]
        public void DateListHoldsEveryDayOfTheRangeBothEndsIncluded(string start, string end, int count, string first, string last)
        {
            var culture = CultureInfo.CurrentCulture;
            // The expected strings are dd/MM/yyyy with "/" separators. The current culture is
            // fixed so that any culture-dependent formatting of the list gives them. It is
            // restored because the culture belongs to the thread, which other tests reuse.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var days = new CommonUE().GetDateListBtwRange(DateTimeOffset.Parse(start, CultureInfo.InvariantCulture), DateTimeOffset.Parse(end, CultureInfo.InvariantCulture));
                // 30/12/2023 to 02/01/2024 counts 30, 31, 1 and 2, so 4 days. An end before the
                // start gives an empty list, and FirstOrDefault then gives null.
                Assert.Equal(count, days.Count);
                Assert.Equal(first, days.FirstOrDefault());
                Assert.Equal(last, days.LastOrDefault());
                // No day may appear twice, including at the ends of the range.
                Assert.Equal(days.Count, days.Distinct().Count());
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Theory]
        [InlineData(true, "Active / Enable")]
        [InlineData(false, "Inactive / Disable")]
        [InlineData(null, null)]
        public void StatusFilterUsesTheCodeTheStatusListStores(bool? active, string shown)
        {
            // The code comes from the same status list the screens store, looked up by its shown
            // text. Null means no filter.
            string code = shown == null ? null : new ListsForCb().StatusDefaultList().Single(s => s.DisplayText == shown)._Value;
            // The expected filter is exactly t_Status='code', and an empty string when active is
            // null.
            Assert.Equal(code == null ? "" : "t_Status='" + code + "'", new CommonUE().getRecordStatus("t_Status", active));
        }

        [Theory]
        [InlineData("True", true)]
        [InlineData("true", true)]
        [InlineData(true, true)]
        [InlineData("False", false)]
        [InlineData("Yes", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        [InlineData("DBNull", false)]
        public void AskBeforeSubmitReadsOnlyABooleanAsTrue(object stored, bool expected)
        {
            // Attribute arguments cannot hold DBNull.Value, so the text "DBNull" stands for it
            // here. Only a real true or the text "true" in any case reads as true. "Yes", empty,
            // null and DBNull read as false.
            Assert.Equal(expected, new CommonUE().ConvertToBooleanVHE("DBNull".Equals(stored) ? DBNull.Value : stored));
        }
    }
}
