/*
 * Moves the object along its local forward axis in a sine between -1 and 1, whose angular
 * frequency is 300 divided by freqChange.CurrentLength.
 */
using UnityEngine;

public class Waving : MonoBehaviour
{
    private Transform objTransform;

    [SerializeField]
    private FrequencyChange freqChange;

    void Start()
    {
        objTransform = GetComponent<Transform>();
    }

    void Update()
    {
        float value = Mathf.Sin(Time.time * (300.0f / freqChange.CurrentLength));


        // Set horizontal position to wave
        objTransform.localPosition = Vector3.forward * value;
    }
}
