using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Microsoft.Win32
{
	/// <summary>
	/// Summary description for RegistryKeyEx.
	/// Zusatzfunktionen f<ae>r die Registy-Funktionen
	/// </summary>
	public class RegistryKeyEx : IDisposable
	{
        private string _RegPath; // enth<e4>lt den Pfad ohne Unterschl<fc>ssel
        private RegistryKey _RegKey;
        private string _SubKey;
        
        #region public Funktionen

		public RegistryKeyEx(string RegistryPath)
		{
            // The base path is kept without a subkey, so every subkey change builds its path from
            // here.
            _RegPath = RegistryPath;
            // ohne Unterschl<fc>ssl mittels Open() die Verbindung aufbauen.
            Open(RegistryPath, "");
        }

        private void Open(string RegistryPath, string SubKey)
        {
            // The previous key is closed before reopening, so only one handle is held at a time.
            if (_RegKey != null) _RegKey.Close();
            string path = RegistryPath;
            // A null or empty subkey opens the base path itself.
            path += ((SubKey == null) || (SubKey == String.Empty) ? String.Empty : "\\" + SubKey);
            _RegKey = Registry.CurrentUser.OpenSubKey(path, true);
            // The key is opened writable under CurrentUser and created if it does not exist yet.
            if (_RegKey == null) _RegKey = Registry.CurrentUser.CreateSubKey(path);
        }

        /// <summary>
        /// setzt / liefert den Unterschl<fc>ssel
        /// </summary>
        public string SubKey
        {
            set
            {
                // The key is reopened only when the subkey actually changes.
                if (value != _SubKey)
                {
                    _SubKey = value;
                    Open(_RegPath, value);
                }
            }
            get
            { return _SubKey;
            }
        }


        /// <summary>
        /// setzt einen Parameter
        /// </summary>
        /// <param name="name">Name den der Parameter bekommt</param>
        /// <param name="value">Wert des Parameters</param>
        public void SetValue(string name, Object value)
        {
            _RegKey.SetValue(name, value);
        }
        /// <summary>
        /// setzt einen Parameter
        /// </summary>
        /// <param name="name">Name den der Parameter bekommt</param>
        /// <param name="value">Wert des Parameters</param>
        /// <param name="valueKind">wie soll der Wert gespeichert werden</param>
        public void SetValue(string name, Object value, RegistryValueKind valueKind)
        {
            _RegKey.SetValue(name, value, valueKind);
        }

        /// <summary>
        /// liefert den registrierten Wert des Parameters
        /// </summary>
        /// <param name="name">Name des gesuchten Parameters</param>
        /// <returns>Wert des Parameters</returns>
        public object GetValue(string name)
        {
            return _RegKey.GetValue(name);
        }

        /// <summary>
        /// liefert den registrierten Wert des Parameters
        /// </summary>
        /// <param name="name">Name des gesuchten Parameters</param>
        /// <param name="defaultValue">Wert des Parameters</param>
        /// <returns>Wert des Parameters</returns>
        public object GetValue(string name, object defaultValue)
        {
            return _RegKey.GetValue(name, defaultValue);
        }

        /// <summary>
        /// speichert die Fensterposition eines Form-Objektes 
        /// </summary>
        /// <param name="SForm">das zu sichernde Form-Objekt</param>
        public void SaveFormPosition(Form SForm)
        {
            // A maximized form stores only IsMax=1 and leaves the earlier size and location
            // untouched, so the last normal bounds survive. Entries are keyed by Form.Name, so
            // forms with the same name share them.
            if (SForm.WindowState == FormWindowState.Maximized)
                _RegKey.SetValue(SForm.Name + "IsMax", 1);
            else
            {
                _RegKey.SetValue(SForm.Name + "IsMax", 0);
                _RegKey.SetValue(SForm.Name + "SizeW", SForm.Size.Width);
                _RegKey.SetValue(SForm.Name + "SizeH", SForm.Size.Height);
                _RegKey.SetValue(SForm.Name + "LocationX", SForm.Location.X);
                _RegKey.SetValue(SForm.Name + "LocationY", SForm.Location.Y);
            }
        }

        /// <summary>
        /// liest die in der Registry gesicherte Fensterposition
        /// </summary>
        /// <param name="LForm">das zu setzende Form-Objekt</param>
        public void LoadFormPosition(Form LForm)
		{
            try
			{
                Object isMax = _RegKey.GetValue(LForm.Name + "IsMax");

                if (isMax != null)
                {
                    // Any stored value other than "0" counts as maximized.
                    if (isMax.ToString() == "0")
                    {
                        // Each value is applied on its own, so a missing entry keeps the form's
                        // current width, height or coordinate. The int cast throws on a
                        // non-integer entry; the catch then drops the remaining steps but keeps
                        // those already applied.
                        LForm.Size = new Size((int)_RegKey.GetValue(LForm.Name + "SizeW", LForm.Size.Width), LForm.Size.Height);
                        LForm.Size = new Size(LForm.Size.Width, (int)_RegKey.GetValue(LForm.Name + "SizeH", LForm.Size.Height));
                        LForm.Location = new Point((int)_RegKey.GetValue(LForm.Name + "LocationX", LForm.Location.X), LForm.Location.Y);
                        LForm.Location = new Point(LForm.Location.X, (int)_RegKey.GetValue(LForm.Name + "LocationY", LForm.Location.Y));
                        // Manual start position stops the form's own start position from
                        // overriding the restored location when it is shown.
                        LForm.StartPosition = FormStartPosition.Manual;
                    }
                    else
                        LForm.WindowState = FormWindowState.Maximized;
                }
            }
			catch (Exception)
			{
			}
        }
        /// <summary>
        /// l<f6>scht einen Parameter
        /// </summary>
        /// <param name="name">Name des zu l<f6>schenden Parameters</param>
        public void DeleteValue(string name)
        {
            // false: a missing value is ignored instead of throwing.
            _RegKey.DeleteValue(name, false);
		}

        /// <summary>
        /// baut die Verbindung zur Registry ab
        /// </summary>
        public void Dispose()
        {
            _RegKey.Close();
            // Keeps the finalizer from closing the key a second time.
            GC.SuppressFinalize(this);
        }

        ~RegistryKeyEx()
        {
            _RegKey.Close();
        }
		
		#endregion
		
	}
}
