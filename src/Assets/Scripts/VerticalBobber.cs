/*
 * Drifts its object vertically at one unit per second toward a target height, recomputed each
 * second from the controller's highest block.
 */
using UnityEngine;
using System;

[Serializable]
public class VerticalBobber : MonoBehaviour

{
    private GameController gameController;

    private float targetHeight;

    private float updateTimer;

    public virtual void Start()
    {
        targetHeight = 7.0f;
        updateTimer = 1.0f;
        // Requires an object named "_main" carrying a GameController.
        gameController = (GameController)GameObject.Find("_main").GetComponent(typeof (GameController));
    }

    public virtual void Update()
    {
        updateTimer -= Time.deltaTime;
        // With no highest block the timer stays expired, rechecking every frame.
        if (updateTimer <= 0 && (GameObject)gameController.HighestBlock)
        {
            // Example: block at y=10 gives 16+5=21.
            targetHeight = 16f + ((GameObject)gameController.HighestBlock).transform.position.y * 0.5f;
            updateTimer = 1.0f;
        }
        if (targetHeight > transform.position.y)
        {
            transform.Translate(Vector3.up * Time.deltaTime, Space.World);
        }
        if (targetHeight < transform.position.y)
        {
            transform.Translate(Vector3.down * Time.deltaTime, Space.World);
        }
    }
}
