/*
 * Holds a single Guid module version identifier as a settings value.
 */
using System;

namespace Pelratia.Client.Settings
{
    public struct ClientVersionConfig
    {
        public Guid ModuleVersionId { get; set; }
    }
}
