/*
 * Keeps a 64x64 alpha mask over the map as fog of war. The player's world position is turned into
 * map coordinates by MapPointHolder, then into a mask pixel, and an 8x8 square plus thin strips
 * around it is made transparent. Start runs a coroutine that repeats UpdateFog every updateTime
 * seconds, so mask must already be set, normally by LoadMask, before the first tick. After each
 * update fillValue holds the fraction of transparent pixels, and a new sprite is built from the
 * mask.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//Отрисовывает туман войны
public class FogOfWar : MonoBehaviour
{
    //Размер текстуры карты тумана
    private const int TEXTURE_WIDTH = 64;
    private const int TEXTURE_HEIGHT = 64;

    //Размер открываемой области
    private const int RECT_WIDTH = 4;
    private const int RECT_HEIGHT = 4;

    //Параметры
    [Header("Stats")]
    public float updateTime = 5f;

    private float timer;
    [Tooltip("Процент заполнения карты")]
    public float fillValue;

    [Header("References")]
    public Texture2D mask; //Текстура маски
    public Image maskTexture; //Спрайт, на котором уставноленна mask
    public MapPointHolder stats; //Статы карты
    public Image maskSprite; //Спрайт, на котором устанолвена mask

    //Создает новую маску
    public void CreateNewMask()
    {
        // Every pixel starts as opaque black, so the whole map is fogged and fillValue is 0.
        mask = new Texture2D(TEXTURE_WIDTH, TEXTURE_HEIGHT);
        Color[] maskArray = new Color[mask.GetPixels().Length];
        for (int i = 0; i < maskArray.Length; i++)
        {
            maskArray[i] = new Color(0, 0, 0, 1);
        }
        mask.SetPixels(maskArray);
        mask.Apply();
    }

    //Обновляет туман войны
    public void UpdateFog()
    {
        Vector3 positionOnMap = stats.GlobalToMap(GameController.Instance.playerTransform.position);

        float mapWidth = maskSprite.GetComponent<RectTransform>().rect.width;
        float mapHeight = maskSprite.GetComponent<RectTransform>().rect.height;

        // Maps map coordinates centred on zero onto 0..64; with a width of 200 and x = 50 this
        // gives (0.25 * 2 + 1) / 2 * 64 = 48, and x = 0 gives 32.
        int maskPositionX = Mathf.RoundToInt((positionOnMap.x / mapWidth * 2 + 1) / 2f * TEXTURE_WIDTH);
        int maskPositionY = Mathf.RoundToInt((positionOnMap.y / mapHeight * 2 + 1) / 2f * TEXTURE_HEIGHT);

        FillAtPoint(maskPositionX, maskPositionY);

        // Apply is needed before the SetPixel changes show in the sprite.
        mask.Apply();
        CalcFill();

        // A new sprite is created on every update, with its pivot at the centre and 100 pixels per
        // unit.
        maskSprite.sprite = Sprite.Create(mask, new Rect(0, 0, mask.width, mask.height), new Vector2(0.5f, 0.5f), 100f);

    }

    //Загружает маску
    public void LoadMask(Texture2D _mask)
    {
        timer = updateTime;

        mask = _mask;
        // A null or destroyed texture is replaced by a fresh, fully fogged mask.
        if (!mask)
        {
            CreateNewMask();
        }
        // Updates at once so the player's current spot is revealed without waiting for the
        // coroutine.
        UpdateFog();
    }

    //Считает процент заполнения карты
    public void CalcFill()
    {
        fillValue = 0f;

        int opened = 0;
        for (int i = 0; i < TEXTURE_WIDTH; i++)
        {
            for (int j = 0; j < TEXTURE_HEIGHT; j++)
            {
                // Only pixels with alpha exactly 0 count as opened, which is what Color.clear
                // writes.
                if (mask.GetPixel(i, j).a == 0f)
                {
                    opened++;
                }
            }
        }

        // One reveal away from the edges clears 64 square pixels plus 16 strip pixels, so it gives
        // 80 / 4096 = 0.0195.
        fillValue = opened / (float)TEXTURE_WIDTH / TEXTURE_HEIGHT;

    }

    //Открывает квадрат тумана с позиции
    private void FillAtPoint(int maskPositionX, int maskPositionY)
    {
        // Subtracting 1 keeps clamped indices at 63 or below.
        int resizeRange = 1;

        // The loops run from -4 to 3, so the square spans 8 pixels on each axis.
        for (int i = -RECT_WIDTH; i < RECT_WIDTH; i++)
        {
            for (int j = -RECT_HEIGHT; j < RECT_HEIGHT; j++)
            {
                // Pixels past an edge are clamped onto the border row or column rather than
                // skipped, so near an edge several writes land on the same pixel.
                mask.SetPixel(
                    Mathf.Clamp(maskPositionX + i, 0, TEXTURE_WIDTH - resizeRange),
                    Mathf.Clamp(maskPositionY + j, 0, TEXTURE_HEIGHT - resizeRange),
                    Color.clear);
            }
        }

        //Гладит полосы над и под открытым квадратом
        for (int i = -RECT_WIDTH / 2; i < RECT_WIDTH / 2; i++)
        {
            // The top strip is at row y+4 and the bottom strip at row y-5, each 4 pixels wide from
            // x-2 to x+1, just outside the square.
            mask.SetPixel(
                Mathf.Clamp(maskPositionX + i, 0, TEXTURE_WIDTH - resizeRange),
                Mathf.Clamp(maskPositionY + RECT_HEIGHT, 0, TEXTURE_HEIGHT - resizeRange),
                Color.clear);
            mask.SetPixel(
                            Mathf.Clamp(maskPositionX + i, 0, TEXTURE_WIDTH - resizeRange),
                Mathf.Clamp(maskPositionY - RECT_HEIGHT - resizeRange, 0, TEXTURE_HEIGHT - resizeRange),
                Color.clear);
        }

        // The right strip is at column x+4 and the left strip at column x-5, each 4 pixels tall.
        for (int i = -RECT_HEIGHT / 2; i < RECT_HEIGHT / 2; i++)
        {
            mask.SetPixel(
                Mathf.Clamp(maskPositionX + RECT_WIDTH, 0, TEXTURE_WIDTH - 2),
                Mathf.Clamp(maskPositionY + i, 0, TEXTURE_HEIGHT - 2),
                Color.clear);
            mask.SetPixel(
                            Mathf.Clamp(maskPositionX - RECT_WIDTH - resizeRange, 0, TEXTURE_WIDTH - 2),
                Mathf.Clamp(maskPositionY + i, 0, TEXTURE_HEIGHT - 2),
                Color.clear);
        }
    }

    private void Start()
    {
        StartCoroutine(CheckStatuses());
    }

    IEnumerator CheckStatuses()
    {
        while (true)
        {
            // The wait comes first, so the first periodic update happens updateTime seconds after
            // Start.
            yield return new WaitForSeconds(updateTime);
            UpdateFog();
        }
    }
}
