/*
 * Records where a module comes from (a path, a class name and an id) together with the loaded
 * module object; XmlIgnore keeps that object out of XML.
 */
using DWLPRSrv;
using System.Xml.Serialization;

namespace ElnoNo
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    public class ModuleInfo
    {
        // assemblus failu celi
        public string modulePath;
        [XmlIgnore] public IModule module;
        public string className;
        public string moduleID;

        /// <summary>
        /// Copies the three strings and the same module reference, so both copies share one module
        /// object.
        /// </summary>
        public ModuleInfo MakeCopy()
        {
            ModuleInfo i = new ModuleInfo();
            i.modulePath = this.modulePath;
            i.className = this.className;
            i.moduleID = this.moduleID;
            i.module = this.module;
            return i;
        }

        public override string ToString()
        {
            if (this.module != null) return this.module.DispName;
            else return base.ToString();
        }
    }
}
