// Stand-in for the game's art assets: Resources.Load gives an image, sound or material file as the
// asked kind of asset, and a blank placeholder named by the path when there is no file; nothing in
// them is drawn or heard.
using System;
using System.IO;

namespace UnityEngine
{
    internal static class Placeholders
    {
        private static readonly string[] s_ImageFiles = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".exr" };
        private static readonly string[] s_SoundFiles = { ".wav", ".ogg", ".mp3", ".aif", ".aiff" };

        /// <summary>The asset a file of art stands for (null when it is no art file or not of the asked kind).</summary>
        internal static Object FromFile(string aFile, string aPath, Type aType)
        {
            string lExtension = Path.GetExtension(aFile).ToLowerInvariant();
            Type lKind = Array.IndexOf(s_ImageFiles, lExtension) >= 0 ? (aType == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
                : Array.IndexOf(s_SoundFiles, lExtension) >= 0 ? typeof(AudioClip)
                : lExtension == ".mat" ? typeof(Material)
                : null;
            if (lKind == null || !aType.IsAssignableFrom(lKind))
            {
                return null;
            }
            Object lAsset = Make(aPath, lKind);
            if (lAsset is Texture lTexture && lExtension == ".png")
            {
                ReadPngSize(aFile, lTexture);
            }
            return lAsset;
        }

        /// <summary>A blank asset of the asked art kind named by the path, or null for any other kind.</summary>
        internal static Object Make(string aPath, Type aType)
        {
            Object lAsset = null;
            if (aType == typeof(Texture) || aType == typeof(Texture2D) || aType == typeof(Sprite) ||
                aType == typeof(AudioClip))
            {
                lAsset = (Object)Activator.CreateInstance(aType == typeof(Texture) ? typeof(Texture2D) : aType, true);
            }
            else if (aType == typeof(Material))
            {
                lAsset = new Material(Shader.Find("Standard"));
            }
            if (lAsset != null)
            {
                lAsset.name = Path.GetFileName(aPath);
            }
            return lAsset;
        }

        /// <summary>A PNG's size is in its header: width and height, big-endian, from byte 16.</summary>
        private static void ReadPngSize(string aFile, Texture aTexture)
        {
            byte[] lHeader = new byte[24];
            using (FileStream lStream = File.OpenRead(aFile))
            {
                if (lStream.Read(lHeader, 0, 24) < 24)
                {
                    return;
                }
            }
            aTexture.width = lHeader[16] << 24 | lHeader[17] << 16 | lHeader[18] << 8 | lHeader[19];
            aTexture.height = lHeader[20] << 24 | lHeader[21] << 16 | lHeader[22] << 8 | lHeader[23];
        }
    }
}
