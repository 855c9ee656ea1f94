/*
 * Holds the configured connections by id and the services by name. It resolves a service to a
 * connection in two steps: the service's link named by CurrentDb gives a connector id, and that id
 * gives the DataConnectorDetail. CurrentDb must be set before any lookup that goes through a link.
 */
using System;
using System.Collections.Generic;

using FenraLin.Data.Core.Enum;

namespace FenraLin.Data.Core.Driver.Diagnostics
{
    /// <summary>Raccoglie i connettori (connection string per id) e i servizi che li usano tramite i link</summary>
    internal class DataConnector
    {
        private readonly Dictionary<string, DataConnectorDetail> connectors = new Dictionary<string, DataConnectorDetail>();
        private readonly Dictionary<string, DbService> services = new Dictionary<string, DbService>();

        /// <summary>Nome del link in uso</summary>
        public string CurrentDb { get; set; }

        public void AddConnector(DatabaseType dbType, string idConnector, string connectionString, string customParam)
        {
            // Dictionary.Add throws ArgumentException on a repeated id; AddService does the same
            // for a repeated service name.
            connectors.Add(idConnector, new DataConnectorDetail(dbType, connectionString, customParam));
        }

        public void AddService(string serviceName, DbService service)
        {
            services.Add(serviceName, service);
        }

        public DbService GetService(string serviceName)
        {
            DbService service;
            if (!services.TryGetValue(serviceName, out service))
                throw new Exception("Servizio non configurato: " + serviceName);
            return service;
        }

        public Dictionary<string, DbService> GetAllServices()
        {
            // Returns the live dictionary, not a copy, so changes to it reach this object.
            return services;
        }

        /// <summary>Il connettore a cui punta il link CurrentDb del servizio</summary>
        public DataConnectorDetail GetDbConnectionAttribute(string serviceName)
        {
            string idConnector;
            // Fails when the service has no link named CurrentDb. A null CurrentDb makes
            // TryGetValue throw ArgumentNullException.
            if (!GetService(serviceName).ListLinkDb.TryGetValue(CurrentDb, out idConnector))
                throw new Exception("Il servizio " + serviceName + " non ha il link " + CurrentDb);
            DataConnectorDetail detail;
            if (!connectors.TryGetValue(idConnector, out detail))
                throw new Exception("Connessione non configurata: " + idConnector);
            return detail;
        }

        public string GetConnectionString(string serviceName)
        {
            return GetDbConnectionAttribute(serviceName).ConnectionString;
        }

        public string GetOrmType(string serviceName)
        {
            return GetService(serviceName).OrmTagName;
        }

        /// <summary>I servizi sulla stessa connessione condividono lo stesso oggetto di lock</summary>
        public object GetLockService(string serviceName)
        {
            // The lock is the DataConnectorDetail itself, so services whose current link leads to
            // the same connector id lock on the same object.
            return GetDbConnectionAttribute(serviceName);
        }

        public void Dispose()
        {
            // After this call, every lookup throws "Servizio non configurato" until services are
            // added again.
            services.Clear();
            connectors.Clear();
        }
    }
}
