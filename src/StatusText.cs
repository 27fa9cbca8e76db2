/*
 * Shows a short-lived floating label: each frame t grows by the frame time, alpha comes from the
 * curve at t, the label rises 25 units per second, and once t exceeds 1 the object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusText : MonoBehaviour 
{
    private Text text;
    private RectTransform rect;

    public AnimationCurve curve;

    private float t;


    public Text TextComponent { get { return text; } }
    public RectTransform RectTransform { get { return rect; } }


	// Use this for initialization
	void Awake () 
    {
        text = GetComponent<Text>();
        rect = GetComponent<RectTransform>();


        Color shadow = FrequencyChange.SampleColor();
        shadow.a = 0.75f;
        // Needs an Outline on the same object as the Text, or GetComponent returns null here.
        text.GetComponent<Outline>().effectColor = shadow;

        Color c = text.color;
        // t is still 0, so the label starts at the curve's value at 0.
        c.a = curve.Evaluate(t);
        // Text keeps its own color with the curve's alpha; the outline takes the shadow color.
        text.color = c;
	}
	

	void Update () 
    {
        t += Time.deltaTime;

        Color c = text.color;
        c.a = curve.Evaluate(t);
        text.color = c;

        rect.position = rect.position + Vector3.up * 25.0f * Time.deltaTime;

        if (t > 1.0f)
        {
            Destroy(gameObject);
        }
	}
}
