/*
 * Shakes the object around its starting position, using two Perlin noise samples scaled by
 * amplitude.
 */
using UnityEngine;

public class CameraShakeScript : MonoBehaviour
{
    public float amplitude = 0.5f;
    public float frequency = 5.0f;
    public float yOffset = 2000.0f;
    Vector3 positionCached;
    public float perlinx = 0;
    public float perliny = 0;

    // Start is called before the first frame update
    void Start()
    {
        positionCached = transform.position;
    }

    void Update()
    {
        perlinx += Time.deltaTime * frequency;
        // Perlin noise lies about 0 to 1, so the offset is mostly up and to the right of the
        // cached position; yOffset samples a distant region so x and y move independently.
        transform.position = positionCached + new Vector3(Mathf.PerlinNoise(perlinx, perliny) * amplitude, Mathf.PerlinNoise(perlinx + yOffset, perliny + yOffset) * amplitude);

    }
}
