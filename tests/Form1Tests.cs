/*
 * Tests Form1's add button against the current user's real registry. Each run resets the
 * Substitutes key, which is either absent or empty, and seeds the zh-Hans-CN profile with two
 * Chinese layouts, one non-layout value and the US layout at position 3. After the click, the test
 * expects the US layout to be set as the substitute and the input override, moved to position 1,
 * with the other entries shifted down one place.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
namespace 简体中文美式键盘
{
    public class Form1Tests
    {
        const string Profile = @"Control Panel\International\User Profile";

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ClickAddsUsLayoutFirstAndRenumbersTheOthers(bool substitutesExist)
        {
            RegistryKey local = Registry.CurrentUser;
            // Passing false makes the delete do nothing when the key is absent, so each run starts
            // from the same state.
            local.DeleteSubKeyTree(@"Keyboard Layout\Substitutes", false);
            if (substitutesExist)
            {
                local.CreateSubKey(@"Keyboard Layout\Substitutes").Close();
            }
            local.DeleteSubKeyTree(Profile + @"\zh-Hans-CN", false);
            string[] others;
            using (RegistryKey key = local.CreateSubKey(Profile + @"\zh-Hans-CN"))
            {
                key.SetValue("0804:00000804", 1);
                key.SetValue("0804:E0200804", 2);
                key.SetValue("CachedLanguageName", "@Winlangdb.dll,-1100");
                key.SetValue("0804:00000409", 3);
                // Captures the other layout entries before the click; the prefix filter skips
                // CachedLanguageName.
                others = key.GetValueNames()
                    .Where(n => n.StartsWith("0804:") && n != "0804:00000409").ToArray();
            }

            var form = new Form1();
            form.Show();
            var button = (Button)form.Controls["buttonAddInPut"];
            // MessageBox.Show blocks until its box is closed: close every open form but Form1.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Copying with ToArray is needed because closing a form changes OpenForms during
                // the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (open != form)
                    {
                        open.Close();
                    }
                }
            };
            timer.Start();
            button.PerformClick();
            timer.Stop();

            Assert.False(button.Enabled);
            using (RegistryKey key = local.OpenSubKey(@"Keyboard Layout\Substitutes"))
            {
                Assert.Equal("00000409", key.GetValue("00000804"));
            }
            using (RegistryKey key = local.OpenSubKey(Profile))
            {
                Assert.Equal("0804:00000409", key.GetValue("InputMethodOverride"));
            }
            using (RegistryKey key = local.OpenSubKey(Profile + @"\zh-Hans-CN"))
            {
                Assert.Equal(1, key.GetValue("0804:00000409"));
                // Each remaining layout moves down one place: 1 becomes 2 and 2 becomes 3.
                Assert.Equal(new object[] { 2, 3 }, others.Select(n => key.GetValue(n)).ToArray());
                // The non-layout value must come through the renumbering unchanged.
                Assert.Equal("@Winlangdb.dll,-1100", key.GetValue("CachedLanguageName"));
            }
        }
    }
}
