using System.Collections.Generic;

namespace FenraLin.Data.Core.Driver.Diagnostics
{
    /// <summary>Un servizio: orm, contesto e i suoi link (nome del link, id del connettore)</summary>
    internal class DbService
    {
        public DbService()
        {
            ListLinkDb = new Dictionary<string, string>();
        }

        public string OrmTagName { get; set; }

        public string ContextName { get; set; }

        /// <summary>Riempito da Start con i link aggiunti</summary>
        public Dictionary<string, string> ListLinkDb { get; private set; }
    }
}
