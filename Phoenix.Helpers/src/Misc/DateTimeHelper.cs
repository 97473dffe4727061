using System;

namespace Phoenix.Helpers.Misc {
    public static class DateTimeHelper {
        /// <summary>
        /// Whole years since the date, minus one while this year's anniversary is still ahead.
        /// </summary>
        public static int GetAge(DateTime birthDate) {
            DateTime today = DateTime.Today;
            int age = today.Year - birthDate.Year;

            if (today.Month < birthDate.Month || ((today.Month == birthDate.Month) && (today.Day < birthDate.Day)))
                age--;

            return age;
        }
    }
}
