namespace FenraLin.Data.Core.Interfaces
{
    /// <summary>
    /// Implementata da una sola classe dell'applicazione chiamante: il suo Setup avvia il manager
    /// quando DataManager.CurrentInstance viene letto senza manager attivo.
    /// </summary>
    public interface IMainDataManager
    {
        void Setup();
    }
}
