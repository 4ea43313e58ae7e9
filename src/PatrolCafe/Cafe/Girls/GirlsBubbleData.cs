/*
 * Serializable pairing of a bubble type with its view, so the pair can be set in the Unity
 * inspector.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    [Serializable]
    public class GirlsBubbleData
    {
        [SerializeField]
        public GirlBubbleTypes BubbleType;
        [SerializeField]
        public GirlBubbleView BubbleView;

        public GirlsBubbleData(GirlBubbleView bubbleView, GirlBubbleTypes bubbleType)
        {
            BubbleType = bubbleType;
            BubbleView = bubbleView;
        }
    }
}
