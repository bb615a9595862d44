using UnityEngine;

namespace Tiled2Unity
{
    /// <summary>
    /// Shows the tile only during its slot in a repeating cycle. With Duration -1 it is never
    /// shown.
    /// </summary>
    public class TileAnimator : MonoBehaviour
    {
        // The start time and duration when this tile animation is active
        public float StartTime = -1.0f;
        public float Duration = -1.0f;

        // Total animation time
        public float TotalAnimationTime = -1.0f; // -1 tells us not to set these values

        private float timer;
        private MeshRenderer meshRenderer;

        private void Awake()
        {
            meshRenderer = GetComponent<MeshRenderer>();
        }

        private void Start()
        {
            this.timer = 0;
        }

        private void Update()
        {
            // The wrap uses a loop so a frame longer than one cycle still wraps. Total 1, start
            // 0.25, duration 0.25: timer 1.1 becomes 0.1, hidden.
            timer += Time.deltaTime;

            // Time is in range [0, TotalAnimationTime)
            while (TotalAnimationTime > 0 && timer > TotalAnimationTime)
                timer -= TotalAnimationTime;

            // Time is in range [StartTime, StartTime+Duration)
            meshRenderer.enabled = (timer >= StartTime && timer < (StartTime + Duration));
        }
    }
}
