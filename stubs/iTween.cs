// Working replacement of the iTween tweening library: MoveTo alone, a straight move to the position
// over that much scaled time, then a stop. A new MoveTo on the same object replaces the last one.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
		tween.elapsed = 0;
		tween.enabled = true;
	}

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		float done = elapsed >= duration ? 1 : elapsed / duration;
		transform.position = from + (to - from) * done;
		if (done >= 1) enabled = false;
	}
}
