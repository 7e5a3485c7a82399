namespace DORVETEC
{
    /// <summary>
    /// The users of a recorder, as its Param.xml holds them; user 0 is the administrator.
    /// </summary>
    public class TSecurity
    {
        public TUser[] User;

        public TSecurity()
        {
            User = new TUser[6];
            for (int i = 0; i < User.Length; i++)
                User[i] = new TUser();
        }
    }
}
