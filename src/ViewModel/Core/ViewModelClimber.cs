using System;

namespace GameConfig.ViewModel.Core
{
    /// <summary>
    /// Exposes an indexer for easy access to an ancestor of a ViewModelBase.
    /// </summary>
    public class ViewModelClimber
    {
        /// <summary>
        /// reference to the ViewModelBase ViewModelClimber is acting upon
        /// </summary>
        private ViewModelBase m_target;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="target"></param>
        public ViewModelClimber(ViewModelBase target)
        {
            // The target is kept as given; a null target makes every lookup return null.
            m_target = target;
        }
        /// <summary>
        /// Indexer.  Used to climb the hierarchy tree for a particular type
        /// </summary>
        /// <param name="typeName">name of the type we are looking for in the ViewModelBase</param>
        /// <returns>if "typeName" exists on the path to root, the instance is returned.  Otherwise, null is returned</returns>
        public ViewModelBase this[string typeName]
        {
            get
            {
                // get the type so we can look at it
                Type typeToLookFor = Type.GetType("GameConfig.ViewModel." + typeName);

                // climb the tree in search of the requested object type
                ViewModelBase searchObj = m_target;
                // Type.GetType returns null when the name does not resolve in this assembly; the
                // loop then stops only at the root and the indexer returns null. An exact type
                // match is required, so a subclass of the requested type is passed over.
                while (searchObj != null && searchObj.GetType() != typeToLookFor)
                {                        
                    // Each step moves to the parent, so the target itself is tested first and a
                    // null parent ends the climb.
                    searchObj = searchObj.Parent;     
                }

                // found one?  return it, otherwise return null
                return searchObj;
            }
        }
    }
}
