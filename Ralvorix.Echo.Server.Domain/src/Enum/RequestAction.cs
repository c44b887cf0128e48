/*
 * Actions that a request can name.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum RequestAction
    {
        NoAction = 0,
        Hello = 1,
        /// <summary>
        /// Members without a value count on from Hello, so InvalidAction is 2 and GroupConfig is 9.
        /// </summary>
        InvalidAction,
        scanAssetStatus,
        addScan,
        updateClient,
        retrieveConfigFile,
        FetchData,
        GeneralConfig,
        GroupConfig
    }
}
