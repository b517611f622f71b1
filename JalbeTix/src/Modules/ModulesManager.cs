/*
 * Keeps the installed-module list in modules\modulesList.xml under the startup folder and stages
 * module changes for ApplyChanges to carry out. InstallModule copies a module's files into
 * updates\<name> and records the module in the list. RemoveModule only drops the list entry. Both
 * reload the list from disk first and rewrite the whole file afterwards. ApplyChanges then deletes
 * module folders the list no longer names and moves each staged folder into modules. The installed
 * list and the update list are read in the same XML format.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace JalbeTix.Modules
{
    class ModulesManager
    {
        /// <summary>
        /// Used when reading the list and by ApplyChanges; WriteModules and InstallModule build
        /// their paths from the startup folder directly.
        /// </summary>
        public String modulesPath = Application.StartupPath + "\\modules\\";

        /// <summary>
        /// Each read copies the list into a new array, so changing that array leaves the list as it
        /// was.
        /// </summary>
        public Module[] Installed
        {
            get
            {
                return (Module[])instModules.ToArray(typeof(Module));
            }
        }

        public Module[] Avalible
        {
            get
            {
                return (Module[])avalibleModules.ToArray(typeof(Module));
            }
        }

        public void GetInstalledModules()
        {
            instModules = ReadModules(modulesPath + "modulesList.xml");
        }

        /// <summary>
        /// Reads updates.xml from the UpdateUrl setting through the same reader as the installed
        /// list.
        /// </summary>
        public bool GetAvalibleModules()
        {
            ArrayList res = ReadModules(Properties.Settings.Default.UpdateUrl + "updates.xml");
            if (res == null)
                return false;

            avalibleModules = res;
            return true;
            
        }

        public void RemoveModule(Module mod)
        {
            GetInstalledModules();
            // Matches by Name only. The index steps back after RemoveAt, so an entry with the
            // same name right after a removed one is checked too.
            for (int i = 0; i < instModules.Count; i++)
                if (((Module)instModules[i]).Name == mod.Name)
                    instModules.RemoveAt(i--);

            // Only the list changes; the module's folder stays until ApplyChanges finds it
            // unlisted.
            WriteModules(Installed);
        }

        public bool InstallModule(Module mod)
        {
            // The name becomes a folder under updates\ and modules\, so only a plain folder name
            // is taken.
            if (!Directory.Exists(mod.Path) || mod.Name.IndexOfAny(new char[] { '\\', '/' }) >= 0 || mod.Name.Trim('.') == "")
                return false;

            // Only the top-level files of mod.Path are copied, not subfolders.
            DirectoryInfo d = new DirectoryInfo(mod.Path);
            FileInfo[] files = d.GetFiles();

            // The staging folder is deleted and recreated, so files from an earlier staging of the
            // same module do not remain.
            DirectoryInfo t = new DirectoryInfo(Application.StartupPath + "\\updates\\" + mod.Name);
            if (!t.Exists)
                t.Create();
            else
            {
                t.Delete(true);
                t.Create();
            }

            try
            {
                for (int i = 0; i < files.Length; i++)
                {
                    files[i].CopyTo(Application.StartupPath + "\\updates\\" + mod.Name + "\\" + files[i].Name, true);
                }
            }
            catch (IOException)
            {
                // A failed copy returns before the list is touched, leaving a partly filled
                // staging folder.
                return false;
            }


            GetInstalledModules();

            for (int i = 0; i < instModules.Count; i++)
                if (((Module)instModules[i]).Name == mod.Name)
                    instModules.RemoveAt(i--);

            // The recorded path assumes the DLL carries the module's name. For example, Foo gives
            // \modules\Foo\Foo.dll, where it lands after ApplyChanges moves updates\Foo into
            // modules.
            instModules.Add(new Module(mod.Name, mod.Version, mod.Description, "\\modules\\" + mod.Name + "\\" + mod.Name + ".dll", mod.TypeName));

            WriteModules(Installed);

            return true;
        }

        /// <summary>
        /// Overwrites the whole list file. The type name goes in the namespase attribute, the
        /// spelling ReadModules looks for. The list is reloaded afterwards, so instModules matches
        /// the file.
        /// </summary>
        private void WriteModules(Module[] modus)
        {
            XmlWriter w = XmlWriter.Create(Application.StartupPath + "\\modules\\modulesList.xml");
            w.WriteStartDocument(false);

            w.WriteStartElement("modules");
            for (int i = 0; i < modus.Length; i++)
            {
                w.WriteStartElement("module");
                w.WriteAttributeString("name", modus[i].Name);
                w.WriteAttributeString("path", modus[i].Path);
                w.WriteAttributeString("namespase", modus[i].TypeName);
                w.WriteAttributeString("ver", modus[i].Version);
                w.WriteElementString("description", modus[i].Description);
                w.WriteEndElement();
            }
            w.WriteEndDocument();

            w.Flush();
            w.Close();

            GetInstalledModules();
        }

                
        /// <summary>
        /// A missing file gives an empty list. DTDs are ignored and no resolver is set, so external
        /// references are not fetched. Malformed XML stops the read and returns the modules parsed
        /// up to that point.
        /// </summary>
        private ArrayList ReadModules(String filePath)
        {
            XmlTextReader r;

            if (!File.Exists(filePath))
                    return new ArrayList();
            
            r = new XmlTextReader(filePath);
            r.WhitespaceHandling = WhitespaceHandling.None;
            r.DtdProcessing = DtdProcessing.Ignore;
            r.XmlResolver = null;

            ArrayList mods = new ArrayList();

            try
            {
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element && r.Name == "module")
                    {
                        r.MoveToAttribute("name");
                        r.ReadAttributeValue();
                        String mName = r.Value;

                        r.MoveToAttribute("path");
                        r.ReadAttributeValue();
                        String mPath = r.Value;

                        r.MoveToAttribute("namespase");
                        r.ReadAttributeValue();
                        String mTypeName = r.Value;

                        r.MoveToAttribute("ver");
                        r.ReadAttributeValue();
                        String mVer = r.Value;
                        // Steps past the module start tag to the optional description child. A
                        // module with no description gets "", and an empty module element is not
                        // stepped past, so the module after it is still read.
                        r.MoveToElement();
                        String mDesc = "";
                        if (!r.IsEmptyElement && r.Read() && r.MoveToContent() == XmlNodeType.Element && r.Name == "description")
                            mDesc = r.ReadString();

                        mods.Add(new Module(mName, mVer, mDesc, mPath, mTypeName));
                    }
                }
            }
            catch (XmlException)
            {

            }
            r.Close();
            return mods;

        }

        /// <summary>
        /// Any DirectoryNotFoundException, such as a missing modules folder, silently ends the
        /// whole run.
        /// </summary>
        public static void ApplyChanges()
        {
            try
            {
                ModulesManager mm = new ModulesManager();
                mm.GetInstalledModules();

                DirectoryInfo dm = new DirectoryInfo(mm.modulesPath);
                DirectoryInfo[] aM = dm.GetDirectories();

                // Pruning runs only when there are more folders than list entries. Folders A, B
                // and C with entries A and B delete C, but folders A and C with entries A and B
                // delete nothing. Pruning runs before the move, so staged folders are not checked
                // against the list.
                if (aM.Length > mm.Installed.Length)
                {
                    for (int i = 0; i < aM.Length; i++)
                    {
                        bool result = false;
                        for (int j = 0; j < mm.Installed.Length; j++)
                            if (aM[i].Name == mm.Installed[j].Name)
                            {
                                result = true;
                                break;
                            }

                        if (!result)
                            aM[i].Delete(true);

                    }
                }


                // Each staged folder replaces the module folder of the same name; a missing target
                // is ignored. The updates folder is removed afterwards.
                DirectoryInfo du = new DirectoryInfo(Application.StartupPath + "\\updates");
                if (du.Exists)
                {
                    aM = du.GetDirectories();
                    for (int i = 0; i < aM.Length; i++)
                    {
                        try
                        {
                            Directory.Delete(Application.StartupPath + "\\modules\\" + aM[i].Name, true);
                        }
                        catch (DirectoryNotFoundException) { }

                        aM[i].MoveTo(Application.StartupPath + "\\modules\\" + aM[i].Name);
                    }
                    du.Delete(true);
                }
            }
            catch(DirectoryNotFoundException){}
        }

        private ArrayList instModules = new ArrayList(), avalibleModules = new ArrayList();

        public class ModuleException : Exception
        {
        }
    }
}
