/*
 * Scrolls a row of copies of one object sideways and wraps each copy that has moved fully past the
 * camera's left edge to the far end of the row, giving an endless background. Start measures the
 * camera's half-size and the object's half-size from its BoundsRetreiver, then lays the copies
 * edge to edge. Update moves every copy each frame and does the wrap. The object's half-width sets
 * both the spacing between copies and the wrap distance.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundScroller : MonoBehaviour
{
    [SerializeField]
    private int m_copies = 3;

    [SerializeField]
    private float m_scrollSpeed = -1f;

    [SerializeField]
    private Camera m_myCamera;

    [SerializeField]
    private GameObject m_myObject;

    [SerializeField]
    private bool m_randomMirror;

    Vector2 m_CameraBoundsExtent;

    Vector2 m_ObjectBoundsExtent;

    List<GameObject> m_scrollObjects;

    void Start()
    {
        // Half-width and half-height of an orthographic view: size 5 on a 1920x1080 screen gives
        // (8.89, 5).
        m_CameraBoundsExtent = new Vector2(m_myCamera.orthographicSize * Screen.width / Screen.height, m_myCamera.orthographicSize);

        BoundsRetreiver scroll_obj = m_myObject.GetComponent<BoundsRetreiver>();
        m_ObjectBoundsExtent = scroll_obj.GetBoundsExtent();

        // The original is placed at the world origin, so the row always starts there wherever the
        // object was put in the scene.
        m_myObject.transform.position = new Vector3();

        m_scrollObjects = new List<GameObject>(m_copies);
        m_scrollObjects.Add(m_myObject);

        for (int i = 1; i < m_copies; i++)
        {
            m_scrollObjects.Add(Instantiate(m_myObject, this.transform));
            // Copy i sits i full widths to the right: with half-width 4, the copies are at x 0, 8
            // and 16.
            m_scrollObjects[i].transform.position += new Vector3(m_ObjectBoundsExtent.x * 2 * i, 0);
        }
    }

    void Update()
    {
        for(int i = 0; i < m_copies; i++)
        {
            m_scrollObjects[i].transform.position += new Vector3(m_scrollSpeed * Time.deltaTime, 0);

            // True once the copy's right edge lies left of the camera's left edge, so it is
            // entirely off screen.
            if (m_scrollObjects[i].transform.position.x < m_myCamera.transform.position.x - m_CameraBoundsExtent.x - m_ObjectBoundsExtent.x)
            {
                if(m_randomMirror)
                {
                    // Integer Range excludes 3, so 0 leaves the copy as it is, 1 flips it
                    // horizontally and 2 flips it vertically, each with one chance in three.
                    int random = Random.Range(0, 3);

                    switch (random)
                    {
                        case 1:
                            m_scrollObjects[i].transform.localScale = new Vector3(m_scrollObjects[i].transform.localScale.x * -1.0f,
                                m_scrollObjects[i].transform.localScale.y,
                                m_scrollObjects[i].transform.localScale.z);
                            break;
                        case 2:
                            m_scrollObjects[i].transform.localScale = new Vector3(m_scrollObjects[i].transform.localScale.x,
                                m_scrollObjects[i].transform.localScale.y *-1.0f,
                                m_scrollObjects[i].transform.localScale.z);
                            break;
                    }
                }

                // Jumping the whole row's width keeps the spacing: 3 copies of half-width 4 move
                // 24 units and land just behind the last copy.
                m_scrollObjects[i].transform.position += new Vector3(m_ObjectBoundsExtent.x * 2 * m_copies, 0, 0);
            }
        }
    }
}
