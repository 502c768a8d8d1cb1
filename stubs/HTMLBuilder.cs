// Stand-in for ZenbeRix's HTMLGameObjectBuilder, which is not to be had: renders the game's HTML as text
// children and one button per <a href="kind:value"> link, raising the link's event when clicked.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZenbeRix.Common.Scripts.HTMLGameObjectBuilder
{
    public class HTMLBuilder : MonoBehaviour
    {
        public event Action<long> OnArticuleLinkTrigger;
        public event Action<long> OnAbilityLinkTrigger;
        public event Action<string> OnAvatarLinkTrigger;

        public void Render(string html)
        {
            foreach (var child in transform.children.ToList()) Destroy(child.gameObject);
            // Split keeps the captures: text, kind, value, label, text, ...
            var parts = Regex.Split(html ?? "", "<a href=\"(\\w+):([^\"]*)\">(.*?)</a>");
            for (var i = 0; i < parts.Length; i += 4)
            {
                if (!string.IsNullOrWhiteSpace(parts[i])) Add("text", parts[i]);
                if (i + 3 >= parts.Length) break;
                var value = parts[i + 2];
                UnityAction trigger = parts[i + 1] switch
                {
                    "art" => () => OnArticuleLinkTrigger?.Invoke(long.Parse(value)),
                    "ability" => () => OnAbilityLinkTrigger?.Invoke(long.Parse(value)),
                    _ => () => OnAvatarLinkTrigger?.Invoke(value)
                };
                Add("link", parts[i + 3]).AddComponent<Button>().onClick.AddListener(trigger);
            }
        }

        private GameObject Add(string objectName, string text)
        {
            var child = new GameObject(objectName);
            child.AddComponent<TextMeshProUGUI>().text = text.Trim();
            child.transform.SetParent(transform);
            return child;
        }
    }
}
