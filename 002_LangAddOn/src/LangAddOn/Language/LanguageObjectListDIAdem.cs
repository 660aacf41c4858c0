/*
 * Fills a table that maps each DIAdem object name, spelled in upper case, to its mixed-case
 * spelling, and builds it once in the constructor on top of the base identifier list.
 */
using System;
using System.Collections;


namespace LangAddOn.Language
{
    public class LanguageObjectListDIAdem : LanguageIdentifierList
    {
        public LanguageObjectListDIAdem()
          : base("DIAdemObjects", "DIAdemObjects", IntelliHelper.eStyle.DDGlobalObject, "DIAdem Object")
        {
            // Capacity 16 equals the number of entries Init adds, and the table must exist before
            // Init writes to it.
            m_HashMap = new Hashtable(16);
            Init();
        }

        private bool Init()
        {
            // Each key is its value upper-cased, so CANTOTDM maps to CANToTDM. Assigning through
            // the indexer overwrites a repeated key rather than throwing.
            m_HashMap["CHNRESULT"] = "ChnResult";
            m_HashMap["VIEW"] = "View";
            m_HashMap["PARALLELPROCESSCONTROL"] = "ParallelProcessControl";
            m_HashMap["LOCALWORKER"] = "LocalWorker";
            m_HashMap["SYSTEMINFO"] = "SystemInfo";
            m_HashMap["NAVIGATOR"] = "Navigator";
            m_HashMap["LVRUNTIME"] = "LVRuntime";
            m_HashMap["PORTAL"] = "Portal";
            m_HashMap["BARMANAGER"] = "BarManager";
            m_HashMap["REPORT"] = "Report";
            m_HashMap["LOADEDELEMENTLIST"] = "LoadedElementList";
            m_HashMap["CANTOTDM"] = "CANToTDM";
            m_HashMap["BUSLOGTOTDM"] = "BusLogToTDM";
            m_HashMap["UNITCATALOG"] = "UnitCatalog";
            m_HashMap["CALCULATIONSET"] = "CalculationSet";
            m_HashMap["DATA"] = "Data";
            return true;
        }
    }
    
}
