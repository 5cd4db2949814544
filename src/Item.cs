/*
 * Declares an empty plain class that has no members and is not a component.
 */
using UnityEngine;

public class Item{
}
