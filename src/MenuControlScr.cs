/*
 * Moves this object between target transforms, one per menu, and shows only the UI panel for the
 * current menu. currentMenu is static and can be changed by the arrow keys or by ChangeMenu from
 * outside. Each frame the object eases its position and yaw toward target[currentMenu].
 * ChangeScene loads a scene by build index.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuControlScr : MonoBehaviour
{
    public Transform[] target;

    public float[] targetRotation;

    public float smoothTime;

    private Vector3 velocity;

    public GameObject[] uiMenus;

    [NonSerialized]
    public static int currentMenu;

    public MenuControlScr()
    {
        smoothTime = 0.3f;
        velocity = Vector3.zero;
    }

    /// <summary>
    /// The static constructor runs once per type load, not per scene load, so going back to the
    /// menu scene keeps the last menu index.
    /// </summary>
    static MenuControlScr()
    {
        currentMenu = 0;
    }

    public virtual void Update()
    {
        Vector3 targetPos = target[currentMenu].TransformPoint(Vector3.zero);
        // The target's yaw replaces any Inspector value in targetRotation each frame. The array
        // needs at least as many entries as target.
        targetRotation[currentMenu] = target[currentMenu].transform.rotation.eulerAngles.y;
        // Only indices 0 to 3 switch panels, so uiMenus needs at least four entries. For any other
        // index, the panels keep their last state.
        switch (currentMenu)
        {
            case 0:
                uiMenus[0].gameObject.SetActive(true);
                uiMenus[1].gameObject.SetActive(false);
                uiMenus[2].gameObject.SetActive(false);
                uiMenus[3].gameObject.SetActive(false);
                break;
            case 1:
                uiMenus[0].gameObject.SetActive(false);
                uiMenus[1].gameObject.SetActive(true);
                uiMenus[2].gameObject.SetActive(false);
                uiMenus[3].gameObject.SetActive(false);
                break;
            case 2:
                uiMenus[0].gameObject.SetActive(false);
                uiMenus[1].gameObject.SetActive(false);
                uiMenus[2].gameObject.SetActive(true);
                uiMenus[3].gameObject.SetActive(false);
                break;
            case 3:
                uiMenus[0].gameObject.SetActive(false);
                uiMenus[1].gameObject.SetActive(false);
                uiMenus[2].gameObject.SetActive(false);
                uiMenus[3].gameObject.SetActive(true);
                break;
        }

        // The arrow keys keep currentMenu within 0 to target.Length - 1.
        if (Input.GetKeyDown(KeyCode.RightArrow) && currentMenu < target.Length - 1)
        {
            currentMenu++;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) && currentMenu > 0)
        {
            currentMenu--;
        }

        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
        // With smoothTime 0.3, t is 0.15 and SmoothStep gives 3(0.15)² - 2(0.15)³ ≈ 0.061. The yaw
        // therefore closes about 6% of its remaining gap each frame, which depends on frame rate.
        float newY = Mathf.SmoothStep(transform.rotation.eulerAngles.y, targetRotation[currentMenu], smoothTime / 2);
        var rotation = transform.rotation;
        Vector3 euler = rotation.eulerAngles;
        euler.y = newY;
        rotation.eulerAngles = euler;
        transform.rotation = rotation;
    }

    /// <summary>
    /// The cast truncates toward zero, so 2.7 selects menu 2. Unlike the arrow keys, no range check
    /// is made here.
    /// </summary>
    public virtual void ChangeMenu(float menuNum)
    {
        currentMenu = (int)menuNum;
    }

    public virtual void ChangeScene(int sceneNum)
    {
        Application.LoadLevel(sceneNum);
    }

    public virtual void Main()
    {
    }
}
