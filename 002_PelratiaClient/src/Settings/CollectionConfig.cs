/*
 * Stores the preferred collection view mode; a new instance holds ViewMode's zero value until one
 * is set.
 */
using Pelratia.Client.Settings;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Client.Model;
using Microsoft.AspNetCore.Components;
using System.Diagnostics.CodeAnalysis;
using Blazored.LocalStorage;
using Pelratia.Shared.Utilities;
using System.Buffers;

namespace Pelratia.Client.Settings
{
    public struct CollectionConfig
    {
        public ViewMode PreferredViewMode { get; set; }
    }
}
