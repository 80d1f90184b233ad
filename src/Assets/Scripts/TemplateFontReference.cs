/*
 * Holds one font colour per ColorType, orange and red by default, and returns the colour for a
 * type by using the enum value as the array index.
 */
using UnityEngine;

public class TemplateFontReference : UniqueObject<TemplateFontReference>
{
    //TemplateFontParameter.ColorTypeの順
    public Color[] fontColor = { new Color(1.0f, 0.5f, 0.0f), new Color(1.0f, 0.0f, 0.0f) };

    protected override void OnAwake()
    {
    }

    public Color GetFontColor(TemplateFontParameter.ColorType type)
    {
        return fontColor[(int)type];
    }
}
