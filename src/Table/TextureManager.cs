/// <summary>
/// The card and picture textures, by kind.
/// </summary>
public class TextureManager
{
    static TextureManager instance;

    public static TextureManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TextureManager();
            }
            return instance;
        }
    }

    public TextureGroup card = new TextureGroup("Card/");
    public TextureGroup cardBg = new TextureGroup("CardBg/");
    public TextureGroup cardHD = new TextureGroup("CardHD/");
    public TextureGroup cardHero = new TextureGroup("HeroImages/");
    public TextureGroup loadingBg = new TextureGroup("LoadingBg/");

    /// <summary>
    /// Lets go of every kept texture, when the scene changes.
    /// </summary>
    public void ClearCache()
    {
        card.ClearCache();
        cardBg.ClearCache();
        cardHD.ClearCache();
        cardHero.ClearCache();
        loadingBg.ClearCache();
    }
}
