/*
 * Pairs a minimum and a maximum UID as plain ints, both 0 until set; nothing here checks that
 * UidMin does not exceed UidMax.
 */
namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class UserUidMinMaxDto
    {
        public UserUidMinMaxDto()
        {
        }
        public int UidMin
        {
            get { return this.uidMin; }
            set { this.uidMin = value; }
        }

        public int UidMax
        {
            get { return this.uidMax; }
            set { this.uidMax = value; }
        }
        private int uidMin;
        private int uidMax;
    }
}
