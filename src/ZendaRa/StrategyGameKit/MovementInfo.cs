/*
 * Holds a name and a description given at construction. After that, only this class and its
 * subclasses can change them.
 */
namespace ZendaRa.StrategyGameKit
{
    public class MovementInfo
    {
        public MovementInfo(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name
        {
            get;
            protected set;
        }

        public string Description
        {
            get;
            protected set;
        }
    }

}
