/*
 * Defines a callback that receives the WindowBase that was just entered.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public delegate void EnteredDeleget(WindowBase enterWindow);
