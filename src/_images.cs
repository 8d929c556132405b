/*
 * Serializable group of UI images and sprites: result stars with lit and dark sprites, environment
 * preview images, win and loss cups, a final position image, one sprite per environment, sound and
 * music sliders, and player position sprites.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class _images
{
    public Image[] Stars;
    public Sprite img_ShineSpriteStars;
    public Sprite img_DarkSpriteStars;
    public Image SingleraceRandomEnviromentImage;
    public Image TimeTrailraceRandomEnviromentImage;

    public Image img_Cup;
    public Sprite Sprite_WinCup;
    public Sprite Sprite_LossCup;
    public Image Img_FinalPlayerPosition;

    public Sprite RaceCity;
    public Sprite PipeCity;
    public Sprite Village;
    public Sprite CircleDesert;
    public Sprite CircleTrack;
    public Sprite RaceTrack;
    public Sprite AirPlane;

    public Slider SoundSlider;
    public Slider MusicSlider;

    public Sprite[] Sprite_PlayerPositions;
}
