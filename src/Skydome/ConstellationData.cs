/*
 * Asset describing one constellation: a short abbreviation, a localizable display name, optional
 * artwork data, the stars it lists, and the star pairs drawn as line segments. ConstellationItem
 * spawns the listed stars, builds one segment per pair, and hands ArtData to ConstellationArt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Skydome
{
    public class ConstellationData : ScriptableObject
    {
        [SerializeField]
        private string abbreviation;

        [SerializeField]
        private LocalizableString constellationName;

        [SerializeField]
        private ArtData artData;

        [SerializeField]
        private List<StarData> stars = new List<StarData>();

        [SerializeField]
        private List<StarPair> segments = new List<StarPair>();

        public string Abbreviation
        {
            get
            {
                return this.abbreviation;
            }
            set
            {
                this.abbreviation = value;
            }
        }

        public LocalizableString Name
        {
            get { return this.constellationName; }
            set { this.constellationName = value; }
        }

        public List<StarData> Stars
        {
            get { return this.stars; }
        }

        public List<StarPair> Segments
        {
            get { return this.segments; }
        }

        public ArtData ArtData
        {
            get { return this.artData; }
        }

        /// <summary>
        /// One line segment between two stars; both stars must be known to StarCatalog when
        /// ConstellationItem builds and highlights segments.
        /// </summary>
        [Serializable]
        public class StarPair
        {
            public StarData FirstStar;
            public StarData SecondStar;
        }
    }
}
