/*
 * Holds one module's name, version, description, file path and type name as kept in the module
 * list; only the description and path can change after construction.
 */
using System;
using System.Windows.Forms;

namespace JalbeTix.Modules
{
    class Module
    {
        public Module(String name, String ver, String desc, String path, String typeName)
        {

            this.name = name;
            this.ver = ver;
            this.desc = desc;
            this.path = path;
            this.typeName = typeName;
        }

        public String Name
        {
            get
            {
                return name;
            }
        }

        public String Version
        {
            get
            {
                return ver;
            }
        }

        public String Description
        {
            get
            {
                return desc;
            }
            set
            {
                desc = value;
            }
        }

        public String Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        public String TypeName
        {
            get
            {
                return typeName;
            }
        }

        /// <summary>
        /// Path is appended to the startup folder as is, so it must be relative and start with a
        /// backslash: \modules\Foo\Foo.dll under C:\App gives C:\App\modules\Foo\Foo.dll.
        /// </summary>
        public String FullPath
        {
            get
            {
                return Application.StartupPath + path;
            }
        }
        private String name, ver, desc, path, typeName;
    }
}
