/*
 * Tests the domain objects in memory, with no database involved. The tests cover patient family
 * links kept on both sides, the patient record rules (age, full name, card order and filtering,
 * equality by ID) and macro tag binding. They also cover keyword parsing and color display,
 * password encryption and picture decoding. Each test builds its own objects.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Phoenix.Model.Bll.Domain;
using Xunit;

namespace Phoenix.Tests
{
    public class DomainTests
    {
        [Fact]
        public void PatientFamilyLinksAreKeptOnBothSides()
        {
            // The two relation types name each other as UpsideDown, so a relation added one way
            // can be mirrored with the opposite type.
            var parent = new RelationType { Title = "Parent" };
            var child = new RelationType { Title = "Child", UpsideDown = parent };
            parent.UpsideDown = child;
            var mother = new Patient { ID = 1, FirstName = "Ann" };
            var son = new Patient { ID = 2, FirstName = "Bob" };
            var daughter = new Patient { ID = 3, FirstName = "Cid" };

            var toSon = new Relation { Patient = mother, Member = son, Type = parent };
            mother.Add(toSon);
            mother.Add(new Relation { Patient = mother, Member = daughter, Type = parent });
            // Adding the relation to the mother also adds its reverse to the son, typed Child and
            // pointing back at the mother.
            Assert.Same(toSon.UpsideDown, son.FamilyMembers[0]);
            Assert.Same(mother, son.FamilyMembers[0].Member);
            Assert.Same(child, son.FamilyMembers[0].Type);
            Assert.Same(toSon, toSon.UpsideDown.UpsideDown);
            // A second relation between the same two patients is rejected, even with a different
            // type.
            Assert.Throws<ArgumentException>(() => mother.Add(new Relation { Patient = mother, Member = son, Type = child }));

            // Removing a relation also drops its mirror from the other patient, and ClearFamily
            // does the same for every remaining link.
            mother.Remove(toSon);
            Assert.Single(mother.FamilyMembers);
            Assert.Empty(son.FamilyMembers);
            mother.ClearFamily();
            Assert.Empty(mother.FamilyMembers);
            Assert.Empty(daughter.FamilyMembers);
        }

        [Fact]
        public void PatientRecordRules()
        {
            var today = DateTime.Today;
            var card = new MedicalCardType { Title = "Card" };
            var other = new MedicalCardType { Title = "Other" };
            // The thirtieth birthday falls tomorrow, so the age is 29, not 30.
            var patient = new Patient { ID = 7, FirstName = "John", LastName = "Doe", DateOfBirth = today.AddYears(-30).AddDays(1) };
            patient.Add(new MedicalCard { Title = "b", Type = card });
            patient.Add(new MedicalCard { Title = "a", Type = other });
            patient.Add(new MedicalCard { Title = "c", Type = card });
            var meeting = new WorkMeeting();
            patient.Add(meeting);

            Assert.Equal(29, patient.Age);
            // FullName upper-cases the last name.
            Assert.Equal("John DOE", patient.FullName);
            // The cards come back sorted by title whatever the order they were added in, and the
            // filter by type keeps that order.
            Assert.Equal(new[] { "a", "b", "c" }, Array.ConvertAll(patient.MedicalCards, item => item.Title));
            Assert.Equal(new[] { "b", "c" }, patient.GetMedicalCardsOfType(card).ConvertAll(item => item.Title));
            // Adding a meeting sets its Patient back-reference.
            Assert.Same(patient, meeting.Patient);
            // Equality and the hash code depend on the ID only, so a bare patient with ID 7 equals
            // the full one.
            Assert.Equal(patient, new Patient { ID = 7 });
            Assert.NotEqual(patient, new Patient { ID = 8 });
            Assert.Equal(new Patient { ID = 7 }.GetHashCode(), patient.GetHashCode());
            // A patient is not male until Sex is "M".
            Assert.False(patient.IsMale);
            patient.Sex = "M";
            Assert.True(patient.IsMale);
        }

        [Fact]
        public void MacroBindReplacesTheTags()
        {
            var birth = new DateTime(1980, 3, 15);
            // The tags are joined with "|" so the bound text can be split back into one part per
            // tag.
            var macro = new Macro { Text = string.Join("|", Macro.GetTag(Macro.Predifined.Today), Macro.GetTag(Macro.Predifined.Now), Macro.GetTag(Macro.Predifined.PatientName), Macro.GetTag(Macro.Predifined.PatientAge), Macro.GetTag(Macro.Predifined.BirthDate)) };
            var patient = new Patient { FirstName = "John", LastName = "Doe", DateOfBirth = birth };

            macro.Bind(patient);

            var parts = macro.BindedText.Split('|');
            Assert.Equal(DateTime.Today.ToShortDateString(), parts[0]);
            // The Now tag renders as two-digit hours, minutes and seconds.
            Assert.Matches(@"^\d\d:\d\d:\d\d$", parts[1]);
            // Unlike FullName, the macro's patient name keeps the last name as written.
            Assert.Equal("John Doe", parts[2]);
            Assert.Equal(patient.Age.ToString(), parts[3]);
            Assert.Equal(birth.ToShortDateString(), parts[4]);
            Assert.True(macro.IsConfigured);
            // Bind rejects a null patient.
            Assert.Throws<ArgumentNullException>(() => new Macro().Bind(null));
        }

        [Fact]
        public void KeywordGroupKeywordsAndColor()
        {
            // The raw text is split on spaces; the single letter "a" and the empty entry from the
            // double space are not kept.
            var group = new KeywordGroup { Title = "Cold", RawKeywords = "a flu  cough" };
            Assert.Equal(new[] { "flu", "cough" }, group.Keywords);
            // The default color is shown by its name; the custom color below is shown by its
            // components.
            Assert.Equal("Cold [Black]", group.ToString());
            group.Color = Color.FromArgb(18, 52, 86);
            // The colors are compared through ToArgb, because Color equality also compares the
            // name and state, not just the channels.
            Assert.Equal(Color.FromArgb(18, 52, 86).ToArgb(), group.Color.ToArgb());
            Assert.Equal("Cold [R: 18, G: 52, B: 86]", group.ToString());
        }

        [Fact]
        public void UserPasswordIsKeptEncrypted()
        {
            var user = new User();
            // A new user counts as the default user and has a placeholder practice titled "N.A."
            // with a non-null address.
            Assert.True(user.IsDefault);
            Assert.Equal("N.A.", user.MainPractice.Title);
            Assert.NotNull(user.MainPractice.Address);

            user.Encrypt("s3cret");
            Assert.NotEqual("s3cret", user.Password);
            Assert.Equal("s3cret", user.DecryptPassword());
        }

        [Fact]
        public void PictureDecodesItsBitmap()
        {
            byte[] png;
            using (var bitmap = new Bitmap(3, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }

            // The image is decoded from the stored PNG bytes; with no bytes, the picture yields a
            // 1×1 image.
            Assert.Equal(new Size(3, 2), new Picture { Bitmap = png }.Image.Size);
            Assert.Equal(new Size(1, 1), new Picture().Image.Size);
        }
    }
}
