using System;

namespace FenraLin.Data.Core.CustomAttribute
{
    /// <summary>Attributo utilizzato per definire l'orm da utilizzare</summary>
    public class OrmTypeAttribute : Attribute
    {
        /// <summary>
        /// Both values are plain stored strings; the attribute itself never checks them or checks
        /// that they match a configured service.
        /// </summary>
        private string _istanceName;

        private string _ormTagName;

        /// <summary>Nome dell'Istanza dell'orm</summary>
        public string IstanceName
        {
            get { return _istanceName; }
            set { _istanceName = value; }
        }

        /// <summary>Nome del TypeOrm</summary>
        public string OrmTagName
        {
            // Read and written without any change, so case is kept as given here.
            get { return _ormTagName; }
            set { _ormTagName = value; }
        }
    }
}
