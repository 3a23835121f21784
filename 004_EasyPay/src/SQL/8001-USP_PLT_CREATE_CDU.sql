-- Creates a user field (CDU_) on an ERP table: adds the column when it is missing and registers
-- it in StdCamposVar. Called by Pri.CriaCDU.
IF OBJECT_ID('USP_PLT_CREATE_CDU', 'P') IS NOT NULL
    DROP PROCEDURE USP_PLT_CREATE_CDU
GO
CREATE PROCEDURE USP_PLT_CREATE_CDU
    @Tabela NVARCHAR(128),
    @Campo NVARCHAR(128),
    @Tipo NVARCHAR(128),
    @Descricao NVARCHAR(255),
    @Texto NVARCHAR(255),
    @Visivel BIT,
    @ValorDefeito NVARCHAR(255) = NULL
AS
BEGIN
    SET NOCOUNT ON

    IF COL_LENGTH(@Tabela, @Campo) IS NULL
    BEGIN
        DECLARE @sql NVARCHAR(MAX) = N'ALTER TABLE ' + QUOTENAME(@Tabela) + N' ADD ' + QUOTENAME(@Campo) + N' ' + @Tipo + N' NULL'
        IF @ValorDefeito IS NOT NULL
            SET @sql = @sql + N' DEFAULT ' + @ValorDefeito
        EXEC sp_executesql @sql
    END

    IF NOT EXISTS (SELECT 1 FROM StdCamposVar WHERE Tabela = @Tabela AND Campo = @Campo)
        INSERT INTO StdCamposVar (Tabela, Campo, Descricao, Texto, Visivel, Ordem, ValorDefeito)
        VALUES (@Tabela, @Campo, @Descricao, ISNULL(@Texto, @Descricao), @Visivel,
                (SELECT ISNULL(MAX(Ordem), 0) + 1 FROM StdCamposVar WHERE Tabela = @Tabela), @ValorDefeito)
END
GO
