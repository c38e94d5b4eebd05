// Part of the stand-in for the Unity engine: WWW downloads (file:// and http:// on this machine) and AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient();
		readonly System.Threading.Tasks.Task<(byte[] data, string error)> load;
		AssetBundle bundle;

		// The download runs in the background; reading a result before isDone waits for it.
		public WWW(string url)
		{
			this.url = url;
			load = System.Threading.Tasks.Task.Run(() => Fetch(url));
		}

		public string url { get; }
		public bool isDone => load.IsCompleted;
		public float progress => isDone ? 1f : 0f;
		public string error => load.Result.error;
		public byte[] bytes => load.Result.data ?? new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);

		// Images are not decoded: a blank placeholder.
		public Texture2D texture => Resources.Placeholder(url);

		public AssetBundle assetBundle => error != null ? null : bundle ??= new AssetBundle(Path.GetFileNameWithoutExtension(url));

		public void Dispose() { }

		static async System.Threading.Tasks.Task<(byte[], string)> Fetch(string url)
		{
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					using (HttpResponseMessage r = await http.GetAsync(url))
					{
						byte[] body = await r.Content.ReadAsByteArrayAsync();
						return r.IsSuccessStatusCode ? (body, null) : (body, $"{(int)r.StatusCode} {r.ReasonPhrase}");
					}
				}
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
				return (File.ReadAllBytes(path), null);
			}
			catch (Exception e)
			{
				return (null, e.Message);
			}
		}
	}

	// Real bundles cannot be read here: the main asset is a blank model prefab named after the file.
	public class AssetBundle : Object
	{
		readonly List<Object> loaded = new List<Object>();

		internal AssetBundle(string name)
		{
			this.name = name;
			mainAsset = Keep(Model(name));
		}

		public Object mainAsset { get; }

		Object Keep(Object o)
		{
			loaded.Add(o);
			return o;
		}

		// A model prefab as the game reads one, without art: drawn by a SkinnedMeshRenderer whose
		// mesh is blank, so it has no bones and no materials.
		static GameObject Model(string name)
		{
			GameObject go = new GameObject(name, false);
			go.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { name = name };
			return go;
		}

		// A prefab or a texture of that name, as blank as the main asset; nothing else is in the bundle.
		public Object Load(string name, Type type)
		{
			if (type == typeof(GameObject))
				return Keep(Model(name));
			if (typeof(Texture).IsAssignableFrom(type))
				return Keep(new Texture2D(64, 64) { name = name });
			return null;
		}

		public Object[] LoadAll() => new[] { mainAsset };

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object o in loaded)
					o.destroyed = true;
			destroyed = true;
		}
	}
}
