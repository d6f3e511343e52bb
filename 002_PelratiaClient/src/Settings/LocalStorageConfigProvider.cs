/*
 * Reads and writes a settings struct T in browser local storage. The last value is held in a
 * static field per closed generic type, so all providers for the same T share it. The constructor
 * starts a load without awaiting it, so Config can return default(T), not T's Default, until that
 * load finishes. AwaitConfig waits for a load whenever nothing is held yet. Setting Config stores
 * the value at once and starts a save that is not awaited.
 */
using Pelratia.Client.Settings;
using Pelratia.Shared.Interfaces;
using Pelratia.Shared.Model;
using Pelratia.Client.Model;
using Microsoft.AspNetCore.Components;
using System;
using System.Diagnostics.CodeAnalysis;
using Blazored.LocalStorage;
using System.Threading.Tasks;
using Pelratia.Shared.Utilities;
using System.Buffers;

namespace Pelratia.Client.Settings
{
    public class LocalStorageConfigProvider<T> : IConfigProvider<T>
        where T : struct
    {
        /// <summary>
        /// Null means not loaded yet; one value per T, shared by all instances.
        /// </summary>
        static private T? config;

        private readonly ILocalStorageService localStorage;

        public LocalStorageConfigProvider(ILocalStorageService localStorage)
        {
            this.localStorage = localStorage ?? throw new ArgumentNullException(nameof(localStorage));
            if (!config.HasValue) { LoadConfig(); }
        }

        [DisallowNull]
        public T Config
        {
            get => config.GetValueOrDefault();
            set
            {
                config = value;
                SaveConfig();
            }
        }

        public async Task<T> AwaitConfig()
        {
            if (config is null) { await LoadConfig(); }
            return config.GetValueOrDefault();
        }

        internal async Task LoadConfig() { config = await localStorage.GetItemAsync<T>(StorageLocation()); }

        internal async Task SaveConfig() { await localStorage.SetItemAsync(StorageLocation(), config); }

        internal string StorageLocation()
        {
            // Builds the storage key from the prefix config_ and MIdEncoder's encoding of T's type
            // name.
            return $"config_{MIdEncoder.Encode(42L, typeof(T).Name, 5, false)}";
        }
    }
}
