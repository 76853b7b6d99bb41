/*
 * Builds a Predicate that accepts ITaggable items whose Tag equals this object's integer tag, for
 * delegate-based searches.
 */
using System;

namespace Elronex.Link.Reports
{
    class SearchTag<T> where T : ITaggable
    {
        int hp;
        public SearchTag(int sTag)
        {
            Tag=sTag;
        }
        public int Tag{get{return hp;}set {hp=value;}}
        public Predicate<T> Match
        {
            get { 
              // The delegate reads Tag on each call, so changing Tag later also changes what it
              // matches.
              return new Predicate<T>(IsMatch);
            }
        }

        bool IsMatch(T s)
        {
            if(s.Tag==Tag)
               return true;
            else
               return false;
        }
    }
}
