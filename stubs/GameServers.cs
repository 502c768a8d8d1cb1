// Stand-ins for the game's servers, which are not to be had: the items server answers from a JSON catalogue
// file of ItemModels, remote textures are read from local files, and a bug report is printed. Each answers
// on a later frame, as a server would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using com.rensavik.Unity.Converged;
using Nostromo.Code.Abstractions.TexturesFactory;
using Nostromo.Code.Common.Data.Item;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks;
using Nostromo.Code.Common.Interfaces.UI.ItemWorks.Item;
using Nostromo.Code.Modules.BugReporter.Abstractions;
using UnityEngine;

namespace Nostromo.Stubs
{
    internal class ItemsServer : ConvergedMonoBehaviour, IItemsInfoProvider
    {
        [SerializeField] private string cataloguePath;

        private Dictionary<long, ItemModel> items;

        protected override void Awake()
        {
            base.Awake();
            var options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
            items = JsonSerializer.Deserialize<List<ItemModel>>(File.ReadAllText(cataloguePath), options).ToDictionary(item => item.ArticuleId);
        }

        public void FetchItemModelsForItemArticuleIds(long[] articuleIds, Action<List<IItemModel>> callback)
        {
            StartCoroutine(Answer(articuleIds, callback));
        }

        private IEnumerator Answer(long[] articuleIds, Action<List<IItemModel>> callback)
        {
            yield return null;
            callback(articuleIds.Select(id => (IItemModel)items[id]).ToList());
        }
    }

    internal class RemoteTextures : ConvergedMonoBehaviour, ITexturesFactory
    {
        public void GetRemoteTextureAsync(string url, Action<Texture2D> callback) => StartCoroutine(Fetch(url, callback));

        private IEnumerator Fetch(string url, Action<Texture2D> callback)
        {
            yield return null;
            if (File.Exists(url)) callback(new Texture2D { name = Path.GetFileName(url) });
            else Debug.LogError("No texture at " + url);
        }
    }

    internal class BugReporter : ConvergedMonoBehaviour, IBugReporter
    {
        public void SendSilentBugReport(string title, string description, bool isCritical)
        {
            Console.WriteLine($"bug report sent: {title} / {description}" + (isCritical ? " (critical)" : ""));
        }
    }
}
