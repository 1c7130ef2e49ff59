/*
 * Shows a long list through a fixed set of pooled rows spanning top to bot, each row reading its
 * data from a ScrollAdapter. Every frame scroll moves the container by a decaying speed, clamps it
 * between min and max and has each ScrollItem recompute its position. A static coroutine polls the
 * mouse button and fans presses out through the shared onDown and onUp delegates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scroll : MonoBehaviour {
    /// <summary>
    /// Shared by every Scroll: only the first Awake starts the polling coroutine, on its own
    /// MonoBehaviour.
    /// </summary>
    public static Coroutine getTouchDown;
    public static Vector3 lastInput;

    public Transform container;
    public RectTransform containerRect;
    public GameObject itemPrefab;
    public GameObject scrollItem;
    public Transform top;           //global top
    public Transform bot;           //global bot
    public Vector2 itemSize;
    public float deceleration;
    public int column;
    float canvasScale;

    float size;
    int count;

    float speed;
    ScrollAdapter adapter;

    void Awake() {
        if (getTouchDown == null) {
            getTouchDown = StartCoroutine(getTouch());
        }
        // A 375-pixel-wide screen scales by 1; 750 pixels gives 2, doubling itemSize in init.
        canvasScale = Screen.width / 375.0f; //reference width for 100% scale
        onDown += onTouchDown;
        onUp += onTouchUp;
        if (AutoLanguage.instance != null) {
            AutoLanguage.instance.onTextChanged += handleLanguageChanged;
        }
    }
    void OnDestroy() {
        // The touch coroutine stops with its Scroll, so it is started again once no Scroll listens.
        onDown -= onTouchDown;
        onUp -= onTouchUp;
        if (onDown == null) {
            getTouchDown = null;
        }
    }
    void handleLanguageChanged() {
        for (int i = 0; i < container.childCount; i++) {
            container.GetChild(i).GetComponent<ScrollItem>().forceCalculatePosition();
        }
    }
    void Start() {
    }
    void Update() {
        scroll();
    }
    /// <summary>
    /// Each call reruns init, which scales itemSize again and spawns another set of rows.
    /// </summary>
    public void setAdapter(ScrollAdapter a) {
        adapter = a;
        init();
        calculateOffset();
    }
    void init() {
        top.GetComponent<RectTransform>().anchoredPosition = Vector2.up * itemSize.y * (2 - 0.5f * canvasScale);
        itemSize *= canvasScale; //set size based on canvas size
        size = (top.position.y - bot.position.y);
        float count = (size / itemSize.y);
        // One row more than fills the view. Example: 1000 units between top and bot with 300-unit
        // rows gives 3.33, ceil 4, plus 1 = 5 rows, and bot moves to 1500 below top.
        this.count = (int)Mathf.Ceil(count) + 1;
        size = (this.count * itemSize.y);
        bot.position = top.position + Vector3.down * size;
        adapter.size = this.count;
        for (int i = 0; i < this.count; i++) {
            spawnItem(i);
        }
        // gap undoes canvasScale so min and max match containerRect.anchoredPosition. Example: 30
        // entries, column 3, gap 200, 5 rows gives 10*200 - 1000 + 200 = 1200; list.Count / column
        // is integer division.
        float gap = itemSize.y / canvasScale; //store original scale
        min = 0;
        max = min + adapter.list.Count / column * gap - gap * this.count + gap;
    }
    void spawnItem(int index) {
        GameObject go = Instantiate(itemPrefab);
        go.name = "item-" + index;
        ScrollItem item = go.GetComponent<ScrollItem>();
        item.gap = top.transform.position.y - bot.transform.position.y;
        item.top = top.transform.position.y;
        item.top = bot.transform.position.y;
        item.gap = itemSize.y * this.count;
        item.place = index;
        item.count = this.count;
        item.setAdapter(adapter);
        go.transform.SetParent(container);
        go.transform.reset();
        go.transform.position = top.position + Vector3.down * index * itemSize.y;
        Image holder = go.transform.Find("Holder").GetComponent<Image>();

        GameObject content = Instantiate(scrollItem);
        content.transform.SetParent(go.transform.Find("Holder"));
        content.transform.reset();
        content.GetComponent<RectTransform>().sizeDelta = itemSize;
        content.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        holder.color = ColorManager.RandomColor();
    }
    public void calculateOffset() {
        for (int i = 0; i < container.childCount; i++) {
            Transform child = container.GetChild(i);
            child.GetComponent<ScrollItem>().calculatePosition();
        }
    }
    void scroll() {
        if (speed != 0) {
            // Speed shrinks each frame by the factor 1 - deltaTime*deceleration, about 0.967 at 60
            // fps with deceleration 2; at magnitude 100.1 or less it snaps to 0.
            speed *= 1 - Time.deltaTime * deceleration;
        }
        if (Mathf.Abs(speed) > 100.1f) {
            container.localPosition += Vector3.up * speed * Time.deltaTime;
            clamp();
            calculateOffset();
        } else {
            speed = 0;
        }
    }
    void clamp() {
        Vector2 anchored = containerRect.anchoredPosition;
        if (anchored.y >= min && anchored.y <= max) {
            return;
        }
        anchored.y = Mathf.Clamp(anchored.y, min, max);
        containerRect.anchoredPosition = anchored;
    }
    float min;
    float max;

    public void goTo(int index) {
        // Moves the container in world units, then centers and recomputes row positions in a
        // deferred call.
        container.transform.position += Vector3.up * index * itemSize.y;
        centerItem();
        Moves.instance.executeWithDelay(calculateOffset);
    }
    public void centerItem() {
        // Half the viewport height minus half the first PuzzlePreview board's height: a 1000-unit
        // viewport and 400-unit board shift the content 300 down.
        float size = container.parent.GetComponent<RectTransform>().rect.size.y * .5f;
        size -= container.GetComponentsInChildren<PuzzlePreview>()[0].board.GetComponent<RectTransform>().rect.size.y * .5f;
        containerRect.anchoredPosition += Vector2.down * size;

    }
    public void onPointerEnter() {
        Debug.Log("on pointer enter");
    }
    public void onPointerExit() {
        Debug.Log("on pointer exit");
    }
    public void onTouchDown() {
    }
    public void onScroll() {
    }
    public void onTouchUp() {
    }
    static IEnumerator getTouch() {
        while (true) {
            if (Input.GetMouseButtonDown(0)) {
                onDown();
            }
            if (Input.GetMouseButtonUp(0)) {
                onUp();
            }
            yield return null;
        }
    }
    public delegate void NoParam();
    public static NoParam onDown;
    public static NoParam onUp;
}
