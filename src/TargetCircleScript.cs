/*
 * Shrinks the object's x and z scale by 0.03 each frame, restores full size once z drops below
 * 0.3, and destroys the object after the third restore.
 */
using System;

[Serializable]
public class TargetCircleScript : UnityEngine.MonoBehaviour
{
    private int ChangeCount;

    public virtual void Update()
    {
        if (!(this.transform.localScale.z >= 0.3f))
        {
            // Also resets y to 1.
            this.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
            ChangeCount++;
        }
        else
        {
            UnityEngine.Vector3 scale = this.transform.localScale;
            scale.z -= 0.03f;
            scale.x -= 0.03f;
            this.transform.localScale = scale;
        }
        if (ChangeCount >= 3)
            UnityEngine.Object.Destroy(this.gameObject);
    }
}
