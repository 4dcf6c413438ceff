/*
 * Stores a single ChaController reference in a public, assignable field.
 */
using UnityEngine;

public class BulletChaCon : MonoBehaviour
{
    public ChaController chaCon;
}
