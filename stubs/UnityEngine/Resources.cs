// Stand-in for UnityEngine.Resources: loads assets from the files under Host.ResourcesPath (the game
// project copies 001_part/Resources there). Text files (.xml, .txt, .bytes) load as TextAsset,
// images (.png, .jpg, .jpeg) as a blank Texture2D of the image's size.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly string[] TextExtensions = { ".xml", ".txt", ".bytes" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

        /// <summary>
        /// Loads the asset at the path (relative to Resources, without extension) that is of the
        /// given type; null when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(Host.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
            string name = Path.GetFileName(path);

            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in TextExtensions)
                {
                    if (File.Exists(basePath + extension))
                    {
                        return new TextAsset(name, File.ReadAllBytes(basePath + extension));
                    }
                }
            }

            if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
            {
                foreach (string extension in ImageExtensions)
                {
                    if (File.Exists(basePath + extension))
                    {
                        Texture2D texture = Texture2D.FromImageBytes(File.ReadAllBytes(basePath + extension));
                        if (texture != null)
                        {
                            texture.name = name;
                        }
                        return texture;
                    }
                }
            }

            return null;
        }
    }
}
