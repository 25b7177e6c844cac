/*
 * Builds the SQLite schema for sites and the input values stored per site. Up creates Sites, then
 * Values with a foreign key to Sites, then an index on Values.SiteId. Down drops the two tables in
 * the reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Quavara.Persistence.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Guid and DateTime columns are stored as TEXT. Id is a client-set Guid rather than an
            // autoincrement, which matches Site setting Id in code so values can refer to it
            // before saving.
            migrationBuilder.CreateTable(
                name: "Sites",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    Number = table.Column<string>(type: "TEXT", nullable: true),
                    PostCode = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true),
                    DepositName = table.Column<string>(type: "TEXT", nullable: true),
                    DepositNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    LastEncodingDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EncoderName = table.Column<string>(type: "TEXT", nullable: true),
                    EncodingDate = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sites", x => x.Id);
                });

            // Values must be created after Sites because its foreign key names Sites as the
            // principal table.
            migrationBuilder.CreateTable(
                name: "Values",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SiteId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Index = table.Column<int>(type: "INTEGER", nullable: false),
                    Text = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Values", x => x.Id);
                    // Cascade means deleting a Sites row also deletes every Values row whose
                    // SiteId refers to it.
                    table.ForeignKey(
                        name: "FK_Values_Sites_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Sites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Serves lookups by site, such as DataModelDb.FindValue, which filters on SiteId and
            // Index.
            migrationBuilder.CreateIndex(
                name: "IX_Values_SiteId",
                table: "Values",
                column: "SiteId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Values is dropped first because it holds the foreign key to Sites, reversing Up's
            // order.
            migrationBuilder.DropTable(
                name: "Values");

            migrationBuilder.DropTable(
                name: "Sites");
        }
    }
}
