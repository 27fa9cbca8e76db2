/*
 * Creates rating labels from one StatusText prefab under a shared parent. Each method instantiates
 * the prefab, re-parents it, may shrink it and sets its text, after which StatusText animates the
 * label and removes it.
 */
using UnityEngine;

public class StatusTextSpawner : MonoBehaviour 
{
    public StatusText prefab;

    public RectTransform parent;


    public void SpawnPerfect()
    {
        StatusText statusText = Instantiate(prefab);
        // Passing false keeps the prefab's local position and scale relative to the new parent
        // instead of preserving its world placement.
        statusText.RectTransform.SetParent(parent, false);
        statusText.TextComponent.text = "Perfect!";

    }

    public void SpawnGood()
    {
        StatusText statusText = Instantiate(prefab);
        statusText.RectTransform.SetParent(parent, false);
        // Lower ratings use smaller scales, for example 0.8 here, 0.6 for Acceptable and 0.5 for
        // Meh, while Perfect keeps the prefab's scale.
        statusText.RectTransform.localScale = Vector3.one * 0.8f;

        statusText.TextComponent.text = "Good!";

    }

    public void SpawnAcceptable()
    {
        StatusText statusText = Instantiate(prefab);
        statusText.RectTransform.SetParent(parent, false);
        statusText.RectTransform.localScale = Vector3.one * 0.6f;

        statusText.TextComponent.text = "Acceptable!";

    }

    public void SpawnMeh()
    {
        StatusText statusText = Instantiate(prefab);
        statusText.RectTransform.SetParent(parent, false);
        statusText.RectTransform.localScale = Vector3.one * 0.5f;

        statusText.TextComponent.text = "Meh!";
    }

    public void SpawnBoo()
    {
        StatusText statusText = Instantiate(prefab);
        statusText.RectTransform.SetParent(parent, false);
        statusText.RectTransform.localScale = Vector3.one * 0.6f;

        statusText.TextComponent.text = "Boo!";

    }
}
