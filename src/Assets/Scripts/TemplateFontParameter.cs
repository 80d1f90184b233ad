/// <summary>
/// Names the font colours; TemplateFontReference indexes its colour array in this order.
/// </summary>
public static class TemplateFontParameter
{
    public enum ColorType { Orange, Red };
}
