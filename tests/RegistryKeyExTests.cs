/*
 * xUnit tests that drive RegistryKeyEx against a fresh key under the current user's hive, checking
 * some values through a plain RegistryKey opened on the same path. They cover setting, reading
 * with defaults and deleting values, redirecting through SubKey, and saving and restoring a form's
 * size, location and maximized state, including loads that find nothing usable.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace RegistryKeyEx.Tests
{
    public class RegistryKeyExTests : IDisposable
    {
        // each test its own key, removed at its end
        private readonly string _path = @"Software\RegistryKeyEx Tests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            // the test's RegistryKeyEx closes its key when finalized: under Mono that would mark
            // the key opened here for deletion, so let it happen first
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The false argument means no exception is thrown if a test never created the key.
            Registry.CurrentUser.DeleteSubKeyTree(_path, false);
        }

        [Fact]
        public void ValuesAreSetReadAndDeletedUnderTheKey()
        {
            var settings = new Microsoft.Win32.RegistryKeyEx(_path);
            settings.SetValue("Name", "Anna");
            // The string "42" is written with kind DWord and later reads back as the integer 42.
            settings.SetValue("Count", "42", RegistryValueKind.DWord);

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_path))
            {
                Assert.Equal("Anna", key.GetValue("Name"));
                Assert.Equal(RegistryValueKind.DWord, key.GetValueKind("Count"));
            }
            Assert.Equal("Anna", settings.GetValue("Name"));
            Assert.Equal(42, settings.GetValue("Count"));
            // A missing name yields the given default, here 7.
            Assert.Equal(7, settings.GetValue("Missing", 7));

            settings.DeleteValue("Name");
            // Deleting a name that was never set is expected not to throw.
            settings.DeleteValue("Missing");
            Assert.Null(settings.GetValue("Name"));
            Assert.Equal(42, settings.GetValue("Count", 0));
        }

        [Fact]
        public void SubKeyTakesTheValuesUntilItIsCleared()
        {
            var settings = new Microsoft.Win32.RegistryKeyEx(_path);
            settings.SetValue("Where", "top");
            settings.SubKey = "Forms";
            // Once SubKey is set, writes go to the Forms child key, leaving the top value
            // untouched.
            settings.SetValue("Where", "sub");

            using (RegistryKey sub = Registry.CurrentUser.OpenSubKey(_path + @"\Forms"))
                Assert.Equal("sub", sub.GetValue("Where"));
            Assert.Equal("sub", settings.GetValue("Where"));

            // An empty SubKey points reads back at the top key.
            settings.SubKey = "";
            Assert.Equal("top", settings.GetValue("Where"));
        }

        [Fact]
        public void FormPositionIsSavedAndLoaded()
        {
            var settings = new Microsoft.Win32.RegistryKeyEx(_path);
            using (var closed = new Form { Name = "MainForm", Size = new Size(420, 310), Location = new Point(33, 44) })
                settings.SaveFormPosition(closed);

            using (var opened = new Form { Name = "MainForm" })
            {
                settings.LoadFormPosition(opened);
                Assert.Equal(new Size(420, 310), opened.Size);
                Assert.Equal(new Point(33, 44), opened.Location);
                // Loading switches to Manual so the restored location is used rather than a
                // system-chosen one.
                Assert.Equal(FormStartPosition.Manual, opened.StartPosition);
            }
        }

        [Fact]
        public void MaximizedFormIsLoadedMaximized()
        {
            var settings = new Microsoft.Win32.RegistryKeyEx(_path);
            using (var closed = new Form { Name = "MainForm", WindowState = FormWindowState.Maximized })
                settings.SaveFormPosition(closed);

            using (var opened = new Form { Name = "MainForm" })
            {
                settings.LoadFormPosition(opened);
                Assert.Equal(FormWindowState.Maximized, opened.WindowState);
            }
        }

        [Fact]
        public void FormStaysAsItWasWhenNothingOrNoNumberIsSaved()
        {
            var settings = new Microsoft.Win32.RegistryKeyEx(_path);
            using (var form = new Form { Name = "MainForm", Size = new Size(300, 200) })
            {
                settings.LoadFormPosition(form);
                Assert.Equal(new Size(300, 200), form.Size);
                // A new Form defaults to WindowsDefaultLocation, so seeing it unchanged shows
                // nothing was applied.
                Assert.Equal(FormStartPosition.WindowsDefaultLocation, form.StartPosition);

                settings.SetValue("MainFormIsMax", 0);
                // A zero maximized flag and a width that is not a number are written under the
                // form's value names, and loading must still leave the form as it was.
                settings.SetValue("MainFormSizeW", "wide");
                settings.LoadFormPosition(form);
                Assert.Equal(new Size(300, 200), form.Size);
                Assert.Equal(FormStartPosition.WindowsDefaultLocation, form.StartPosition);
            }
        }
    }
}
