namespace DORVETEC
{
    /// <summary>
    /// A user of a recorder, as its Param.xml holds it.
    /// </summary>
    public class TUser
    {
        public string Name = "";
        public string Password = "";
        public int Access;
    }
}
