/*
 * An attribute that holds a single string, set by its constructor and readable only through the
 * Name property.
 */
using System;

namespace ValreVex.AutoPilot.CustomViews.UI
{
    class EnumStringAttribute : System.Attribute
    {
         private string m_name;
         public string Name
         {
             get
             {
                 return m_name;
             }
         }

        public EnumStringAttribute(string name)
        {
            m_name = name;
        
        }
    }
}
