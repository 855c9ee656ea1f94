namespace FenraLin.Data.Core.Driver.Diagnostics
{
    /// <summary>Link di un servizio in attesa di Start</summary>
    internal class LinkDb
    {
        public LinkDb(string linkName, string id)
        {
            LinkName = linkName;
            Id = id;
        }

        public string LinkName { get; private set; }

        public string Id { get; private set; }
    }
}
