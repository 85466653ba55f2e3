using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Fills a UIAtlas from sprite data in the TexturePacker JSON layout that
/// DynamicAtlasManager.AtlasedTexture.GetTextureData writes:
/// {"frames": {"name": {"frame": {"x":0,"y":0,"w":128,"h":128}, "rotated": false, ...}, ...}}.
/// </summary>
public static class JsonParserUtility
{
    /// <summary>
    /// Replaces the atlas's sprites with one sprite per frame, named after the frame, its outer and
    /// inner rectangles both the frame's pixel rectangle. Text that is not such JSON leaves the atlas
    /// as it was.
    /// </summary>
    public static void LoadSpriteData(UIAtlas a_atlas, string a_strJson)
    {
        if (a_atlas == null || string.IsNullOrEmpty(a_strJson))
        {
            return;
        }

        List<UIAtlas.Sprite> l_lstSprites = new List<UIAtlas.Sprite>();
        try
        {
            using (JsonDocument l_document = JsonDocument.Parse(a_strJson))
            {
                JsonElement l_frames;
                if (!l_document.RootElement.TryGetProperty("frames", out l_frames) || l_frames.ValueKind != JsonValueKind.Object)
                {
                    LORROTEC.CLog.Warn("Sprite data has no frames");
                    return;
                }

                foreach (JsonProperty l_entry in l_frames.EnumerateObject())
                {
                    JsonElement l_frame = l_entry.Value.GetProperty("frame");
                    Rect l_rect = new Rect(l_frame.GetProperty("x").GetSingle(), l_frame.GetProperty("y").GetSingle(),
                        l_frame.GetProperty("w").GetSingle(), l_frame.GetProperty("h").GetSingle());

                    UIAtlas.Sprite l_sprite = new UIAtlas.Sprite();
                    l_sprite.name = l_entry.Name;
                    l_sprite.outer = l_rect;
                    l_sprite.inner = l_rect;
                    l_lstSprites.Add(l_sprite);
                }
            }
        }
        catch (System.Exception l_exception)
        {
            LORROTEC.CLog.Warn("Sprite data could not be read: " + l_exception.Message);
            return;
        }

        a_atlas.spriteList = l_lstSprites;
    }
}
