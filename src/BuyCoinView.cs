/*
 * Coin shop popup that binds three in-app purchase buttons to fixed product entries and shows each
 * pack's coin amount, plus the scene-level coin and VideoNum counters. While enabled, it listens
 * on "iap_event". When an event reports success for one of the three packs' products, Success adds
 * that pack's coins to the profile, and ParticleCoin flies pooled coin particles from the pack's
 * image to the scene's coin icon. The back button pops the popup's context, and exit destroys its
 * GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class BuyCoinView : BaseView
{
    public Button backButton;
    public ButtonIap buyCoinButtonIap1;
    public ButtonIap buyCoinButtonIap2;
    public ButtonIap buyCoinButtonIap3;

    /// <summary>
    /// Pack definitions taken from GameData in InitOnce. Indices 0, 1 and 2 back the three packs,
    /// so the list needs at least three entries.
    /// </summary>
    public List<CoinData> coinDataList;

    /// <summary>
    /// World position where coin particles spawn. Success sets it to the bought pack's image just
    /// before starting each animation.
    /// </summary>
    public Vector3 ParticleStartPositon;
    /// <summary>
    /// Target of every particle flight, read once in InitOnce from the scene's coin icon.
    /// </summary>
    public Vector3 ParticleEndPositon;

    public Text adsText;
    public Text coinText;
    public Text coinCountText1;
    private Text coinCountText2;
    private Text coinCountText3;
    private int CurrentGoldCount;

    /// <summary>
    /// The subscription only lasts while the view is enabled. OnDisable removes the same handler,
    /// so a disabled or destroyed view receives no purchase events.
    /// </summary>
    private void OnEnable()
    {
        XJEventManager.Instance.AddListener("iap_event", Success);
    }

    private void OnDisable()
    {
        XJEventManager.Instance.RemoveListener("iap_event", Success);
    }

    public override void InitOnce(BaseContext context)
    {
        // These are absolute scene paths to objects outside this view, so InitOnce fails if the
        // canvas layout lacks them.
        ParticleEndPositon = GameObject.Find("Canvas/CoinAndAds/Coin/BuyCoin").transform.position;
        coinDataList = GameData.Instance.coinDataList;
        backButton = transform.Find("back").GetComponent<Button>();
        adsText = GameObject.Find("Canvas/CoinAndAds/Ads/AdsText").GetComponent<Text>();
        coinText = GameObject.Find("Canvas/CoinAndAds/Coin/CoinText").GetComponent<Text>();
        coinCountText1 = transform.Find("Bg/BuyCoin1/Text").GetComponent<Text>();
        coinCountText2 = transform.Find("Bg/BuyCoin2/Text").GetComponent<Text>();
        coinCountText3 = transform.Find("Bg/BuyCoin3/Text").GetComponent<Text>();
        // Concatenating with an empty string turns each pack's coinNum into label text.
        coinCountText1.text = "" + coinDataList[0].coinNum;
        coinCountText2.text = "" + coinDataList[1].coinNum;
        coinCountText3.text = "" + coinDataList[2].coinNum;
        buyCoinButtonIap1 = transform.Find("Bg/BuyCoin1/BuyCoinButton").GetComponent<ButtonIap>();
        buyCoinButtonIap2 = transform.Find("Bg/BuyCoin2/BuyCoinButton").GetComponent<ButtonIap>();
        buyCoinButtonIap3 = transform.Find("Bg/BuyCoin3/BuyCoinButton").GetComponent<ButtonIap>();

        // The buttons are bound to fixed keys in the product dictionary, and a key missing from it
        // throws KeyNotFoundException here.
        buyCoinButtonIap1.Init(ZendaRaData.Instance.iapProductDataDictionary["10003"]);
        buyCoinButtonIap2.Init(ZendaRaData.Instance.iapProductDataDictionary["10007"]);
        buyCoinButtonIap3.Init(ZendaRaData.Instance.iapProductDataDictionary["10009"]);

        adsText.text = "" + GameData.Instance.profileData.VideoNum;

        coinText.text = "" + GameData.Instance.profileData.Coin;
        CurrentGoldCount = GameData.Instance.profileData.Coin;

        backButton.onClick.AddListener(Back);
    }

    private void Purchase1()
    {
        var iapEventArgs = new IapEventArgs(true, ZendaRaData.Instance.iapProductDataDictionary[coinDataList[0].iapProductId].id);
        XJEventManager.Instance.PostNotification("iap_event", this, iapEventArgs);
    }

    private void Purchase2()
    {
        var iapEventArgs = new IapEventArgs(true, ZendaRaData.Instance.iapProductDataDictionary[coinDataList[1].iapProductId].id);
        XJEventManager.Instance.PostNotification("iap_event", this, iapEventArgs);
    }

    private void Purchase3()
    {
        var iapEventArgs = new IapEventArgs(true, ZendaRaData.Instance.iapProductDataDictionary[coinDataList[2].iapProductId].id);
        XJEventManager.Instance.PostNotification("iap_event", this, iapEventArgs);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // The view is destroyed on exit rather than hidden, so nothing of it is reused after its
        // context is popped.
        GameObject.Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    private void Back()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        ContextManager.Instance.Pop();
    }

    /// <summary>
    /// Runs for every "iap_event" post. The cast throws if the args are not IapEventArgs, and
    /// unsuccessful events are ignored. The event's product id is compared with the id resolved
    /// from each pack's iapProductId, in the order 0, 1, 2. The first match adds that pack's
    /// coinNum to the profile and starts the particles from that pack's image. An id that matches
    /// none of them changes nothing.
    /// </summary>
    private void Success(object sender, EventArgs args)
    {
        IapEventArgs eventArgs = (IapEventArgs)args;
        if (eventArgs.Success)
        {
            var dic = ZendaRaData.Instance.iapProductDataDictionary;
            if (eventArgs.iapProductId == dic[coinDataList[0].iapProductId].id)
            {
                GameData.Instance.profileData.Coin += coinDataList[0].coinNum;
                ParticleStartPositon = transform.Find("Bg/BuyCoin1/Image").position;
                StartCoroutine(ParticleCoin());
            }
            else if (eventArgs.iapProductId == dic[coinDataList[1].iapProductId].id)
            {
                GameData.Instance.profileData.Coin += coinDataList[1].coinNum;
                ParticleStartPositon = transform.Find("Bg/BuyCoin2/Image").position;
                StartCoroutine(ParticleCoin());
            }
            else if (eventArgs.iapProductId == dic[coinDataList[2].iapProductId].id)
            {
                GameData.Instance.profileData.Coin += coinDataList[2].coinNum;
                ParticleStartPositon = transform.Find("Bg/BuyCoin3/Image").position;
                StartCoroutine(ParticleCoin());
            }
        }
    }

    /// <summary>
    /// Spawns 20 coins, one every 0.06 s, so spawning spans about 1.2 s. Each coin then flies for 1
    /// s, so the last one lands about 2.2 s after the purchase.
    /// </summary>
    private IEnumerator ParticleCoin()
    {
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.06f);
            GameObject particle = ResourceManager.Instance.GetObjectFromPool("View/FightScene/ParticleCoin", true, 7, null, false);
            particle.transform.SetParent(transform.Find("particle"));
            // The spawn point is randomised around ParticleStartPositon: x within ±1, y from 0.5
            // below to 1 above, and z forced to 0. For a start of (2, 3), a coin appears somewhere
            // in x 1..3, y 2.5..4.
            particle.transform.position = new Vector3(UnityEngine.Random.Range(ParticleStartPositon.x - 1f, ParticleStartPositon.x + 1f), UnityEngine.Random.Range(ParticleStartPositon.y - 0.5f, ParticleStartPositon.y + 1f), 0);
            // Two-point Catmull-Rom path from the spawn point to ParticleEndPositon over 1 s with
            // resolution 10. The red colour only tints DOTween's editor path gizmo. InCubic makes
            // each coin start slowly and speed up toward the icon.
            Tween tweener = particle.transform.DOPath
                    (
                    new Vector3[]{
                               particle.transform.position, ParticleEndPositon},
                    1.0f, PathType.CatmullRom,
                    PathMode.Full3D, 10,
                    Color.red
                    ).SetEase(Ease.InCubic);
            // Each coin returns to the pool when its own tween completes, so the spawned objects
            // are recycled rather than destroyed.
            tweener.OnComplete(() =>
            {
                ReturnToPool(particle);
            });
        }
    }

    private void ReturnToPool(GameObject obj)
    {
        ResourceManager.Instance.ReturnObjectToPool(obj);
    }
}
