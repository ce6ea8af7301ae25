/*
 * Declares the Jalbetia master list under the name "jalbetia".
 */
using UnityEngine;

public class JalbetiaMasterList : MasterList<JalbetiaMasterList, JalbetiaEntry>
{
    public JalbetiaMasterList() : base("jalbetia")
    {}

}
