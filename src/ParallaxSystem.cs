/*
 * Scrolls layered sprite strips as a parallax backdrop, using world z as the scroll axis. Start
 * lays each parent's child sprites end to end. Update slides them every frame at a speed scaled by
 * the player's, and moves any sprite that passes the screen's left edge to just past its
 * predecessor. The per-layer arrays are indexed in parallel with layersParentTransform.
 */
using UnityEngine;

public class ParallaxSystem : MonoBehaviour {

	[Range(0f, 2f)]
	public float playerSpeedFactor;
	public float[] layerSpeeds;
	public Transform[] layersParentTransform;
	public bool[] isAffectedByDamping;
	/// <summary>
	/// Upper bound of the random extra gap added between neighbouring sprites in each layer.
	/// </summary>
	public float[] maxXOffset;

	private SpriteRenderer[] nextLayers;
	private SpriteRenderer[] visibleLayers;
	private SpriteRenderer[][] layerSprites;
	private int[] currentRandomLayer;

	void Start () {
		visibleLayers = new SpriteRenderer[layersParentTransform.Length];
		nextLayers = new SpriteRenderer[layersParentTransform.Length];
		layerSprites = new SpriteRenderer[layersParentTransform.Length][];
		currentRandomLayer = new int[layersParentTransform.Length];

		for (int i = 0; i < layersParentTransform.Length; i++) {
			// Children are gathered in hierarchy order, and each one needs a SpriteRenderer.
			layerSprites [i] = new SpriteRenderer[layersParentTransform [i].childCount];
			int j = 0;
			foreach (Transform t in layersParentTransform[i].transform) {
				layerSprites [i] [j] = t.GetComponent<SpriteRenderer>();
				// The first child keeps its position; each later one sits half its own width plus
				// half the previous width past the previous centre, e.g. previous z 10, widths 4
				// and 6, scale 1 and no gap give z 15.
				if (j > 0) {
					layerSprites [i] [j].transform.position = new Vector3(layerSprites[i][j].transform.position.x, layerSprites[i][j].transform.position.y, layerSprites[i][j - 1].transform.position.z)
						+ new Vector3(0f, 0f, layerSprites [i] [j].sprite.bounds.size.x / 2f * layerSprites [i] [j-1].transform.localScale.x)
						+ new Vector3(0f, 0f, layerSprites [i] [j-1].sprite.bounds.size.x / 2f * layerSprites [i][j-1].transform.localScale.x + Random.Range (0f, maxXOffset [i]));
				}
				j++;
			}
		}
	}

	void Update () {
		float playerSpeed = PlayerMovement.instance.characterSpeed * playerSpeedFactor;
		for (int i = 0; i < layerSprites.Length; i++) {
			float layerPlayerSpeed = playerSpeed;
			// Undamped layers ignore the player's speed and move at their layer speed alone.
			if (!isAffectedByDamping [i]) {
				layerPlayerSpeed = 1f;
			}

			for (int j = 0; j < layerSprites [i].Length; j++) {
				layerSprites [i] [j].transform.Translate (-transform.forward * layerPlayerSpeed * layerSpeeds [i] * Time.deltaTime);

				// If object has gone off the screen it is moved back to far right position
				if (GetComponent<Camera>().WorldToScreenPoint (layerSprites [i] [j].transform.position + new Vector3 (0f, 0f, layerSprites [i] [j].sprite.bounds.size.x / 2f)).x < 0f) {
					// The first sprite wraps to follow the last one, which keeps each strip a
					// closed loop.
					int previousIndex = j - 1;
					if (previousIndex < 0) {
						previousIndex = layerSprites [i].Length - 1;
					}
					layerSprites [i] [j].transform.position = new Vector3(layerSprites[i][j].transform.position.x, layerSprites[i][j].transform.position.y, layerSprites[i][previousIndex].transform.position.z)
						+ new Vector3(0f, 0f, (layerSprites [i] [j].sprite.bounds.size.x / 2f) * layerSprites [i] [previousIndex].transform.localScale.x)
						+ new Vector3(0f, 0f, (layerSprites [i][previousIndex].sprite.bounds.size.x / 2f) * layerSprites [i][previousIndex].transform.localScale.x + Random.Range(0f, maxXOffset [i]));
				}
			}
		}
	}
}
